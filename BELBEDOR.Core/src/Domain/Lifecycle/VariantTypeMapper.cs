/*
 * Converts variant types between the domain enum and its gRPC enum in both directions. The reverse
 * table is derived from the forward one, so the two directions cannot disagree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Grpc.Lifecycle;

namespace BELBEDOR.Core.Domain.Lifecycle
{
    public static class VariantTypeMapper
    {
        private static readonly Dictionary<VariantType, VariantTypeProto> ToProtoMap =
            new Dictionary<VariantType, VariantTypeProto>
            {
                {VariantType.CLAZZ, VariantTypeProto.Clazz},
                {VariantType.MODEL, VariantTypeProto.Model},
                {VariantType.MAPPING, VariantTypeProto.Mapping},
            };

        public static VariantTypeProto ToProto(VariantType variantType)
        {
            if (ToProtoMap.TryGetValue(variantType, out var variantTypeProto))
            {
                return variantTypeProto;
            }

            throw new ArgumentOutOfRangeException(nameof(variantType), variantType, "Unknown value");
        }

        /// <summary>
        /// This map is built by inverting ToProtoMap and must stay declared after it, because
        /// static fields initialize in text order and an earlier position would read a null map.
        /// ToDictionary throws if two domain values share one proto value.
        /// </summary>
        private static readonly Dictionary<VariantTypeProto, VariantType> FromProtoMap =
            ToProtoMap.ToDictionary(x => x.Value, x => x.Key);

        public static VariantType FromProto(VariantTypeProto variantTypeProto)
        {
            if (FromProtoMap.TryGetValue(variantTypeProto, out var variantType))
            {
                return variantType;
            }

            throw new ArgumentOutOfRangeException(nameof(variantTypeProto), variantTypeProto, "Unknown value");
        }
    }
}

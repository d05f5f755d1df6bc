/*
 * Holds fixed GUIDs and the data source, channel, relation and parameter names used across the
 * connector. It also has a helper that builds commit ids from a channel, project and viewpoint.
 */
using System;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Constants
{
    public static class BELBEDORConstants
    {

		public static readonly Guid GenesysSBEid =  new Guid("a84258dd-e238-4cf3-a801-bf8961218f71");

		public static readonly Guid BelbedorDoorsGuid = new Guid("7bba059e-6e02-4006-a1ea-515cf1e64117");

		/// <summary>
		/// Not a literal: it is read from a shared constant in Syrerio.Genesys.Common when the
		/// class is initialized, which is why it is static readonly rather than const.
		/// </summary>
		public static readonly Guid PackageSBEid = Syrerio.Genesys.Common.EntityAttributeDefinitionConstants.DigitalThreadPackage_subscriptionID;

		public const string DataSourceType = "GENESYS";

		public const string DataSourceName = "GENESYS";

		public const string ChannelPropertyVP = "viewpoint";

		public const string ChannelPropertyMod = "moduleNames";

		public const string DataSourceProperty = "project";

		public const string DefaultEntitySet = "master";

		public const string GenesysEntityIdentifier = "genesysId";

		public const string GenesysTypeIdentifier = "genesysTypeId";

		public const string GenesysClientId = "genesys-plugin";

		public const string SubscriptionType = "authoritative";

		public const string StakeholderAttribute = "stakeholder";

		public const string HasStakeholderRelation = "has stakeholder";

		public const string IsStakeholderForRelation = "is stakeholder for";

		public const string GenesysBELBEDORName = "belbedorDTItemLocator";

		public const string AuthoritativeSubscription = "Authoritative";

		/// <summary>
		/// Two characters, so it cannot serve as the single-character BELBEDORSelectedChannel delimiter.
		/// </summary>
		public const string AuthoritativeSubscriptionDelimiter = "::";

		/// <summary>
		/// A relative path; the doubled backslash is the C# escape for a single separator.
		/// </summary>
		public const string AddinDirectory = "Add-Ins\\BELBEDOR";

        public const string GenesysParameterLink = "parameterrelation";

        public const string GenesysRequirementParameterName = "genesysrequirementparameter";

        public const string GenesysDesignParameterName = "genesysdesignparameter";

        public const string GenesysConstraintParameterName = "genesysconstraintparameter";

        public const string BELBEDORParameterDoorsId = "belbedorDoorsID";

        public const string GenesysParameterFloat = "floatparameter";

        public const string GenesysParameterInteger = "integerparameter";

        public const string GenesysParameterString = "stringparameter";

        public const string GenesysParameterType = "type";

        /// <summary>
        /// Joins the three parts with the two-character delimiter, channel first. Example: channel
        /// "Main" with project p and viewpoint v gives "Main::p::v", with each Guid in its default
        /// hyphenated form. A channel name that contains "::" makes the parts ambiguous when split.
        /// </summary>
        public static string GenerateCommitId(Guid projectId, Guid viewpointId, string selChannelName)
        {
            return $"{selChannelName}{AuthoritativeSubscriptionDelimiter}{projectId}{AuthoritativeSubscriptionDelimiter}{viewpointId}";
        }
    }
}

/*
 * Returns the first usable value from the arguments. FirstNonNull and FirstNonEmpty throw
 * NullReferenceException when nothing qualifies, including an empty argument list, while
 * FirstNonEmptyOrDefault returns an empty string instead.
 */
using System;

namespace BELBEDOR.Core
{
	public class MoreObjects
	{
		public static T FirstNonNull<T>(params T[] values)
		{
			foreach (var value in values)
			{
				// When T is a value type, no element is ever null, so the first argument is always
				// returned.
				if (value != null)
					return value;
			}
			throw new NullReferenceException("All parameters are null");
		}


		public static string FirstNonEmpty(params string[] values)
		{
			foreach (var value in values)
			{
				if (!string.IsNullOrEmpty(value))
					return value;
			}
			throw new NullReferenceException("All parameters are empty");
		}

		public static string FirstNonEmptyOrDefault(params string[] values)
		{
			foreach (var value in values)
			{
				if (!string.IsNullOrEmpty(value))
					return value;
			}
			return "";
		}


	}
}

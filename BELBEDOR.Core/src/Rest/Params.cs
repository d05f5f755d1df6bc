using System;
using BELBEDOR.Core.Rest.Internal;

namespace BELBEDOR.Core.Rest
{
  /// <summary>
  /// Builds the query string for audit searches; every instance starts in advanced query mode.
  /// </summary>
  public class Params
  {
    public enum Sort { ASC, DESC };

    private readonly HttpQuery p = new HttpQuery();

    public Params()
    {
      p.Set("_queryType", "advanced");
    }

    public Params AddFilter(string field, string value)
    {
      // Add can repeat a field, while SetFilter replaces its value.
      p.Add(field, value);
      return this;
    }

    public Params SetFilter(string field, string value)
    {
      p.Set(field, value);
      return this;
    }

    public Params SortBy(string field, Sort direction = Sort.DESC)
    {
      p.Set("sortBy", field);
      // The enum name is lowered, so DESC is sent as "desc".
      p.Set("sortOrder", direction.ToString().ToLower());
      return this;
    }

    protected internal string AsQueryString() {
      return p.ToString();
    }

    /// <summary>
    /// Values accepted by the auditLevel field.
    /// </summary>
    public static class Levels
    {
      public const string LEVEL1 = "level1";
      public const string LEVEL2 = "level2";
      public const string LEVEL3 = "level3";
    }

    /// <summary>
    /// Field names usable in filters and sorting.
    /// </summary>
    public static class Fields
    {
      public const string LEVEL = "auditLevel";
      public const string OPERATION = "operation";
      public const string TRACKING_ID = "trackingId";
      public const string STATUS = "status";
      public const string ORIGIN = "origin";
      public const string ORDINAL = "ordinal";
      public const string WAYPOINT = "waypoint";
      public const string DESTINATION = "destination";
      public const string TIMESTAMP = "timeStamp";
      public const string COMMIT_DEVICE = "metadata.commit-device";
      public const string MEDIUM = "metadata.medium";
    }
  }
}

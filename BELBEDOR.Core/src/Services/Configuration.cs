/*
 * Holds connection and version settings as an immutable record. Callers anywhere can read the
 * values, but only code in the same assembly can set them, through object initializers. The
 * parameterless constructor gives every property a non-null default so an initializer can override
 * any subset of them.
 */
using System;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Core.Services;

public record Configuration
{
  private readonly DataSourceType _dataSourceType;
  private readonly string _restEndpoint;
  private readonly Endpoint _grpcEndpoint;
  private readonly Endpoint _grpcProxyEndpoint;
  private readonly Version _version;
  private readonly ChannelTemplateLinks _templateLinks;
  private readonly string _tokenEndpoint;

  /// <summary>
  /// Initializers run after this body, so any property set in an object initializer replaces the
  /// default assigned here.
  /// </summary>
  public Configuration()
  {
    _dataSourceType = new DataSourceType("Unknown");
    _restEndpoint = "";
    // Both gRPC endpoints start with an empty host and port 0, so check the endpoints before use
    // if they may not have been set.
    _grpcEndpoint = new Endpoint("", 0, false);
    _grpcProxyEndpoint = new Endpoint("", 0, false);
    _version = new Version(6, 4, 99999);
    _templateLinks = new ChannelTemplateLinks(new ChannelLinks());
    _tokenEndpoint = "";
  }

  public DataSourceType DataSourceType
  {
    get => _dataSourceType;
    // An internal init accessor lets only this assembly set the value, and only during
    // construction, so the record stays immutable for outside callers.
    internal init => _dataSourceType = value;
  }

  public string RestEndpoint
  {
    get => _restEndpoint;
    internal init => _restEndpoint = value;
  }

  public Endpoint GrpcEndpoint
  {
    get => _grpcEndpoint;
    internal init => _grpcEndpoint = value;
  }

  public Endpoint GrpcProxyEndpoint
  {
    get => _grpcProxyEndpoint;
    internal init => _grpcProxyEndpoint = value;
  }

  public Version Version
  {
    get => _version;
    internal init => _version = value;
  }

  public ChannelTemplateLinks TemplateLinks
  {
    get => _templateLinks;
    internal init => _templateLinks = value;
  }

  public string TokenEndpoint
  {
    get => _tokenEndpoint;
    internal init => _tokenEndpoint = value;
  }
}

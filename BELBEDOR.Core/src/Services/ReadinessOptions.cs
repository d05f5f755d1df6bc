/*
 * Holds a tracking id, intent, channel and audit operation, each settable only during
 * initialization.
 */
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Types;


namespace BELBEDOR.Core.Services;

record ReadinessOptions 
{
    public string TrackingId { get; init; } = "";
    public Intent Intent { get; init; } 
    /// <summary>
    /// Starts as a new Channel unless an initializer supplies one.
    /// </summary>
    public Channel Channel { get; init; } = new Channel();
    public AuditOperation Operation { get; init; }

};

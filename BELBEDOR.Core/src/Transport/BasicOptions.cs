/*
 * Immutable options record typed to its own subclass T, so the With and Merge methods return the
 * derived type; WithChannel and WithTrackingId return the same instance when the value is
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace BELBEDOR.Core.Transport;

public abstract record BasicOptions<T> where T : BasicOptions<T>
{
	private readonly ImmutableDictionary<string, object> _headers;
	private readonly string _trackingId;
	
	public ImmutableDictionary<string, object> Headers
	{
		get => _headers;
		init => _headers = Preconditions.CheckNotNull(value);
	}

	public TimeSpan Timeout { get; init; }

	public string TrackingId
	{
		// A "tracking-id" header overrides the value set through init, so once that header exists,
		// WithTrackingId builds a copy whose TrackingId still reads the header.
		get => _headers.TryGetValue("tracking-id", out var trackingIdObject) ? trackingIdObject.ToString() : _trackingId;
		init => _trackingId = value;
	}

	public Channel? Channel { get; init; } 

	protected BasicOptions()
	{
		this._headers = ImmutableDictionary<string, object>.Empty;
		this.Timeout  = TimeSpan.FromMinutes(10);
	}

	public Channel MustGetChannel() => Preconditions.CheckNotNull(this.Channel);

	public T WithChannel(Channel channel)
	{
		return this.Channel == channel ? (T)this : (T)(this with { Channel = channel });
	}

	public T MergeHeaders(IDictionary<string, object> headers)
	{
		// Existing headers are applied last and win on shared keys: existing {a:1} merged with
		// {a:2,b:3} gives {a:1,b:3}.
		var newHeaders = ImmutableDictionary<string, object>.Empty
														 .AddRange(headers)
														 .SetItems(this._headers);

		return (T)(this with { Headers = newHeaders });
	}

	public T WithTrackingId(string trackingId)
	{
		return this.TrackingId == trackingId ? (T)this : (T)(this with { TrackingId = trackingId });
	}
}

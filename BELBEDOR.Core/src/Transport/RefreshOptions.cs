/*
 * Immutable record of settings for a full refresh: item and lifecycle hooks, a type ordering, an
 * exception handler, a status listener and two flags, each defaulting to a no-op or false. Most
 * init accessors pass new values through Preconditions.CheckNotNull. A RefreshStats counter object
 * travels with the options and the default exception handler increments it. The copy constructor
 * behind `with` copies references, so copies share one counter. Equality, hashing and printing are
 * written out by hand to cover every field.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Types;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace BELBEDOR.Core.Transport;

public record RefreshOptions : OperationOptions<RefreshOptions>
{
    /// <summary>
    /// One shared instance with a single RefreshStats, so counts from every refresh using Default,
    /// or a `with` copy of it, add up in the same object instead of starting at zero.
    /// </summary>
    public static readonly RefreshOptions Default = new();

    /// <summary>
    /// Has no init accessor: it is set only here or copied from another record, never replaced.
    /// </summary>
    private readonly RefreshStats _stats = new();
    /// <summary>
    /// The default hooks do nothing, so a refresh can call them without null checks.
    /// </summary>
    private readonly Action<ItemEnvelope> _onItemHook = item => { };
    private readonly Action<Ticket> _beforeRefreshHook = ticket => { };
    private readonly Hook _deleteHook = new NoopHook();
    private readonly Hook _createHook = new NoopHook();
    private readonly Hook _updateHook = new NoopHook();
    private readonly Action<Ticket> _afterRefreshHook = ticket => { };
    private readonly Action<Ticket> _afterItemsBufferedHook = ticket => { };
    private readonly bool _skipUpdates = false;
    private readonly ImmutableList<Type> _order = ImmutableList<Type>.Empty;
    /// <summary>
    /// Default handler: counts the failure in the RefreshStats it is given, then rethrows the
    /// exception to whoever invoked the handler.
    /// </summary>
    private readonly RefreshExceptionHandler _refreshExceptionHandler = (e, s) =>
    {
        s.IncrementException();
        throw e;
    };
    /// <summary>
    /// Unlike the hooks, its init accessor does no null check, so this field can be set to null.
    /// </summary>
    private readonly TrackingService.StatusChangeListener _statusChangeListener = (oldStatus, newStatus) => { };
    private readonly bool _doDiffWithLocalItems = false;

    public RefreshOptions()
    {
        // Every instance built with this constructor, including Default and the results of From,
        // starts with Intent FULL_REFRESH.
        Intent = Intent.FULL_REFRESH;
    }

    public RefreshStats Stats => _stats;

    public Action<ItemEnvelope> OnItemHook
    {
        get => _onItemHook;
        init => _onItemHook = Preconditions.CheckNotNull(value);
    }

    public Action<Ticket> BeforeRefreshHook
    {
        get => _beforeRefreshHook;
        init => _beforeRefreshHook = Preconditions.CheckNotNull(value);
    }

    public Hook DeleteHook
    {
        get => _deleteHook;
        init => _deleteHook = Preconditions.CheckNotNull(value);
    }

    public Hook CreateHook
    {
        get => _createHook;
        init => _createHook = Preconditions.CheckNotNull(value);
    }

    public Hook UpdateHook
    {
        get => _updateHook;
        init => _updateHook = Preconditions.CheckNotNull(value);
    }

    public Action<Ticket> AfterRefreshHook
    {
        get => _afterRefreshHook;
        init => _afterRefreshHook = Preconditions.CheckNotNull(value);
    }

    public Action<Ticket> AfterItemsBufferedHook
    {
        get => _afterItemsBufferedHook;
        init => _afterItemsBufferedHook = Preconditions.CheckNotNull(value);
    }

    public ImmutableList<Type> Order
    {
        get => _order;
        init => _order = Preconditions.CheckNotNull(value);
    }

    public RefreshExceptionHandler RefreshExceptionHandler
    {
        get => _refreshExceptionHandler;
        init => _refreshExceptionHandler = Preconditions.CheckNotNull(value);
    }

    [Obsolete("HandleException is deprecated, please use RefreshExceptionHandler instead.")]
    public Action<Exception> HandleException
    {
        // Adapts a one-argument action and drops the stats argument, so nothing is counted and the
        // exception propagates only if the action throws. It writes the same field as
        // RefreshExceptionHandler; when an initializer sets both, the later one wins.
        init => _refreshExceptionHandler = (ex, _) => value(ex);
    }

    public bool SkipUpdates
    {
        get => _skipUpdates;
        init => _skipUpdates = value;
    }

    /// <summary>
    /// Builds a fresh map from each type in Order to its position, e.g. Order [A, B, C] gives {A:
    /// 0, B: 1, C: 2}. An empty Order gives an empty map, and a type listed twice makes
    /// Dictionary.Add throw ArgumentException.
    /// </summary>
    public Dictionary<Type, int> GetOrderByClass()
    {
        var order = new Dictionary<Type, int>();

        for (var i = 0; i < _order.Count; i++)
        {
            order.Add(_order[i], i);
        }

        return order;
    }

    public TrackingService.StatusChangeListener StatusChangeListener
    {
        get => _statusChangeListener;
        init => _statusChangeListener = value;
    }

    public bool DoDiffWithLocalItems
    {
        get => _doDiffWithLocalItems;
        init => _doDiffWithLocalItems = value;
    }

    /// <summary>
    /// Carries over only headers, timeout, tracking id and channel; every refresh-specific setting
    /// keeps its default, and a new RefreshStats is created.
    /// </summary>
    public static RefreshOptions From<E>(BasicOptions<E> opts) where E : BasicOptions<E> =>
        new RefreshOptions
        {
            Headers = opts.Headers, Timeout = opts.Timeout,
            TrackingId = opts.TrackingId, Channel = opts.Channel
        };

    /*
     * public record has a Public method Equals added automatically. We do not need access to the current definition of this method
     * thus we are allowed to bypass the prohibination to override the Equals method.
     */
#pragma warning disable BELBEDOR_S3875
    public override string ToString()
    {
        // Produces the record form "RefreshOptions { members }"; PrintMembers here always returns
        // true, so the space before the closing brace is always added.
        var builder = new System.Text.StringBuilder();

        builder.Append(nameof(RefreshOptions));
        builder.Append(" { ");

        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');

        return builder.ToString();
    }

    protected override bool PrintMembers(System.Text.StringBuilder builder)
    {
        // Base members come first, and the separator is added only when the base printed
        // something, so there is no leading comma.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("Stats = ");
        // RefreshStats has no ToString override, so this prints its type name rather than the
        // counts; the delegates likewise print only their delegate type names.
        builder.Append(this.Stats);
        builder.Append(", OnItemHook = ");
        builder.Append(this.OnItemHook);
        builder.Append(", BeforeRefreshHook = ");
        builder.Append(this.BeforeRefreshHook);
        builder.Append(", DeleteHook = ");
        builder.Append(this.DeleteHook);
        builder.Append(", CreateHook = ");
        builder.Append(this.CreateHook);
        builder.Append(", UpdateHook = ");
        builder.Append(this.UpdateHook);
        builder.Append(", AfterRefreshHook = ");
        builder.Append(this.AfterRefreshHook);
        builder.Append(", AfterItemsBufferedHook = ");
        builder.Append(this.AfterItemsBufferedHook);
        builder.Append(", Order = ");
        builder.Append(this.Order);
        builder.Append(", RefreshExceptionHandler = ");
        builder.Append(this.RefreshExceptionHandler);
        builder.Append(", SkipUpdates = ");
        builder.Append(this.SkipUpdates);
        builder.Append(", StatusChangeListener = ");
        builder.Append(this.StatusChangeListener);
        builder.Append(", DoDiffWithLocalItems = ");
        builder.Append(this.DoDiffWithLocalItems);

        return true;
    }

    public override int GetHashCode()
    {
        // Folds the base hash and each field's hash with the multiplier -1521134295, in the same
        // field order as Equals, so equal records hash alike. Stats contributes its reference
        // identity because RefreshStats does not override GetHashCode.
        return ((((((((((((base.GetHashCode() * -1521134295 + EqualityComparer<RefreshStats>.Default.GetHashCode(_stats)) * -1521134295 + EqualityComparer<Action<ItemEnvelope>>.Default.GetHashCode(_onItemHook)) * -1521134295 + EqualityComparer<Action<Ticket>>.Default.GetHashCode(_beforeRefreshHook)) * -1521134295 + EqualityComparer<Hook>.Default.GetHashCode(_deleteHook)) * -1521134295 + EqualityComparer<Hook>.Default.GetHashCode(_createHook)) * -1521134295 + EqualityComparer<Hook>.Default.GetHashCode(_updateHook)) * -1521134295 + EqualityComparer<Action<Ticket>>.Default.GetHashCode(_afterRefreshHook)) * -1521134295 + EqualityComparer<Action<Ticket>>.Default.GetHashCode(_afterItemsBufferedHook)) * -1521134295 + EqualityComparer<ImmutableList<Type>>.Default.GetHashCode(_order)) * -1521134295 + EqualityComparer<RefreshExceptionHandler>.Default.GetHashCode(_refreshExceptionHandler)) * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_skipUpdates)) * -1521134295 + EqualityComparer<TrackingService.StatusChangeListener>.Default.GetHashCode(_statusChangeListener)) * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_doDiffWithLocalItems);
    }

    public virtual bool Equals(RefreshOptions? other)
    {
        // Fields of other are read only after base.Equals(other) succeeds, because &&
        // short-circuits. RefreshStats compares by reference, so two separately constructed
        // options are unequal unless they share one stats object, as a `with` copy does.
        return (object)this == other || (base.Equals(other) && EqualityComparer<RefreshStats>.Default.Equals(_stats, other._stats) && EqualityComparer<Action<ItemEnvelope>>.Default.Equals(_onItemHook, other._onItemHook) && EqualityComparer<Action<Ticket>>.Default.Equals(_beforeRefreshHook, other._beforeRefreshHook) && EqualityComparer<Hook>.Default.Equals(_deleteHook, other._deleteHook) && EqualityComparer<Hook>.Default.Equals(_createHook, other._createHook) && EqualityComparer<Hook>.Default.Equals(_updateHook, other._updateHook) && EqualityComparer<Action<Ticket>>.Default.Equals(_afterRefreshHook, other._afterRefreshHook) && EqualityComparer<Action<Ticket>>.Default.Equals(_afterItemsBufferedHook, other._afterItemsBufferedHook) && EqualityComparer<ImmutableList<Type>>.Default.Equals(_order, other._order) && EqualityComparer<RefreshExceptionHandler>.Default.Equals(_refreshExceptionHandler, other._refreshExceptionHandler) && EqualityComparer<bool>.Default.Equals(_skipUpdates, other._skipUpdates) && EqualityComparer<TrackingService.StatusChangeListener>.Default.Equals(_statusChangeListener, other._statusChangeListener) && EqualityComparer<bool>.Default.Equals(_doDiffWithLocalItems, other._doDiffWithLocalItems));
    }

    /// <summary>
    /// Backs `with` expressions and copies references, not contents: the copy and the original
    /// share the same RefreshStats and hook objects, so counts made through either appear in both.
    /// </summary>
    protected RefreshOptions(RefreshOptions original) : base(original)
    {
        this._stats = original._stats;
        this._onItemHook = original._onItemHook;
        this._beforeRefreshHook = original._beforeRefreshHook;
        this._deleteHook = original._deleteHook;
        this._createHook = original._createHook;
        this._updateHook = original._updateHook;
        this._afterRefreshHook = original._afterRefreshHook;
        this._afterItemsBufferedHook = original._afterItemsBufferedHook;
        this._order = original._order;
        this._refreshExceptionHandler = original._refreshExceptionHandler;
        this._skipUpdates = original._skipUpdates;
        this._statusChangeListener = original._statusChangeListener;
        this._doDiffWithLocalItems = original._doDiffWithLocalItems;
    }
#pragma warning restore BELBEDOR_S3875
}

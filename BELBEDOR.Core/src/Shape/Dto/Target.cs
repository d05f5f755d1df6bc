/*
 * Pairs a correlation with a link locator to describe one target of a relation; both are non-null
 * by default.
 */
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Shape.Dto;

public record Target
{
  private readonly Correlation _correlation;
  private readonly LinkLocator _linkLocator;

  public Target()
  {
    _correlation = new Correlation();
    // The builder is built with nothing set, giving a default locator rather than null.
    _linkLocator = LinkLocator.Builder().Build();
  }

  public Correlation Correlation
  {
    get => _correlation;
    // Passes the value through a null check before storing it, so an initializer can't leave this
    // property null.
    init =>
      _correlation = Preconditions.CheckNotNull(value, "Argument can't be null");
  }

  public LinkLocator LinkLocator
  {
    get => _linkLocator;
    init =>
      _linkLocator = Preconditions.CheckNotNull(value, "Argument can't be null");
  }
}

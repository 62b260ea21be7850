/*
 * Checks the container helpers. AutoRegistry scans this assembly for marker interfaces and
 * registers each class the way its marker says. AutofacBuilder keeps a global container, which
 * Init builds from the OnInit handlers attached at that moment. The marker classes below are what
 * the scan finds, and NotMarked is the control that must be skipped. The Get test attaches its
 * registrations before Init and always detaches them afterwards, because every test in the
 * AutofacBuilder collection shares that builder.
 */
namespace StationClientOge.Tests;

using System.Collections.Generic;
using Autofac;
using CommonServiceLocator;
using Evvetia.Common.AutofacImpl;
using Xunit;

public interface IMarkedService
{
}

public class MarkedSelf : IAutoRegystry
{
}

public class MarkedAs : IMarkedService, IAutoRegystry<IMarkedService>
{
}

public class MarkedSingle : IAutoRegystrySingle
{
}

public class NotMarked
{
}

public class WithName
{
  public WithName(string name) => Name = name;

  public string Name { get; }
}

/// <summary>
/// xunit runs the tests of one collection one after another, so no other class in this collection
/// touches AutofacBuilder at the same time.
/// </summary>
[Collection(nameof(AutofacBuilder))]
public class AutofacTests
{
  [Fact]
  public void AutoRegistryRegistersEachClassByItsMarker()
  {
    var builder = new ContainerBuilder();
    builder.AutoRegistry(typeof(AutofacTests).Assembly);
    using var container = builder.Build();

    // A marker-registered class is made anew on each resolve, and MarkedAs can be reached only
    // through IMarkedService, never as itself.
    Assert.NotSame(container.Resolve<MarkedSelf>(), container.Resolve<MarkedSelf>());
    Assert.IsType<MarkedAs>(container.Resolve<IMarkedService>());
    Assert.False(container.IsRegistered<MarkedAs>());
    Assert.Same(container.Resolve<MarkedSingle>(), container.Resolve<MarkedSingle>());
    Assert.False(container.IsRegistered<NotMarked>());
  }

  [Fact]
  public void GetGivesNullForWhatIsNotRegisteredAndPassesNamedParameters()
  {
    System.Action<ContainerBuilder> registrations = b =>
    {
      b.RegisterType<MarkedSingle>().SingleInstance();
      b.RegisterType<WithName>();
    };
    AutofacBuilder.OnInit += registrations;
    try
    {
      AutofacBuilder.Init();

      Assert.Null(AutofacBuilder.Get<NotMarked>());
      Assert.Same(AutofacBuilder.Get<MarkedSingle>(), AutofacBuilder.Get<MarkedSingle>());
      Assert.Same(AutofacBuilder.Get<MarkedSingle>(), ServiceLocator.Current.GetInstance<MarkedSingle>());
      // Each dictionary entry is passed as a named constructor parameter, and the key "name"
      // matches WithName's parameter.
      Assert.Equal("ППЭ", AutofacBuilder.Get<WithName>(new Dictionary<string, object> { { "name", "ППЭ" } }).Name);
    }
    finally
    {
      // Without this, the next Init in the collection would register these types again.
      AutofacBuilder.OnInit -= registrations;
    }
  }
}

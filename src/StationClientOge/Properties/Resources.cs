namespace StationClientOge.Properties;

using System.Resources;

/// <summary>
/// The program's own resources (Resources.resx). Program.cs puts this ResourceManager in place of
/// the core's; a name it lacks is read from StationClient.Core's resources, and so far it holds
/// none of its own.
/// </summary>
public class Resources
{
  public static ResourceManager ResourceManager { get; } =
    new("StationClientOge.Properties.Resources", typeof(Resources).Assembly);
}

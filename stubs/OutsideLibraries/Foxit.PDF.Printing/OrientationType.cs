// Stand-in for Foxit's PDF printing SDK (Foxit.PDF.Printing): the page orientation of a print job, only
// the value the program names. Not the real library.
namespace Foxit.PDF.Printing
{
    /// <summary>
    /// Page orientation of a print job.
    /// </summary>
    public enum OrientationType
    {
        Landscape
    }
}

/*
 * Kinds of full package; Pdf is an alias equal to PdfArchive.
 */
namespace ClientConnectors.DataContracts.Federal
{
  public enum FullPackageType
  {
    Ipem,
    PdfArchive,
    Pdf = PdfArchive
  }
}

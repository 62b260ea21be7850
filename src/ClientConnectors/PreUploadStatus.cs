/*
 * Three upload states, numbered 0, 1 and 2 in declaration order.
 */
namespace ClientConnectors {
    public enum PreUploadStatus
  {
    Done,
    RefreshUploaded,
    Uploaded
  }
}

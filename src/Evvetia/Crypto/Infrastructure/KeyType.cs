namespace Evvetia.Crypto.Infrastructure
{
    /// <summary>
    /// Kind of key a master key package holds (MasterKeyPackages). The code only stores the value
    /// and names none.
    /// </summary>
    public enum KeyType
    {
    }
}

namespace Evvetia.Common.Configurations
{
    /// <summary>
    /// Interface variant of the program.
    /// </summary>
    public enum UiTechnology
    {
        Ogepep,
        Ege,
        Console
    }

    /// <summary>
    /// Crypto mode of the station. The OGE (GIA-9) station encrypts with RSA keys from a token
    /// file; the code calls that one mode Rsa, RSA, ПоФайлу and Oge2.
    /// </summary>
    public enum EncryptionType
    {
        Rsa,
        RSA = Rsa,
        ПоФайлу = Rsa,
        Oge2 = Rsa,
        Xml,
        XmlDsig,
        Enabled
    }
}

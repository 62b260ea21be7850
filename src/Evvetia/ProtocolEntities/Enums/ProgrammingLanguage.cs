namespace Evvetia.ProtocolEntities.Enums
{
    /// <summary>
    /// Programming language installed on a KEGE station. The code only stores the value and names
    /// none.
    /// </summary>
    public enum ProgrammingLanguage
    {
    }
}

namespace Evvetia.ValidationMessage.Enums
{
    /// <summary>
    /// Итог проверки файла перед передачей.
    /// </summary>
    public enum CheckRuleResult
    {
        /// <summary>Ready to send.</summary>
        Success,
        /// <summary>May be sent once the operator confirms (e.g. already sent before).</summary>
        Warning,
        /// <summary>Must not be sent.</summary>
        Error
    }
}

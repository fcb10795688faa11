using System;

namespace WpfRcp.PropertyModel.Validation
{
    /// <summary>
    /// A validation failure; a rule that passes returns null.
    /// </summary>
    [Serializable]
    public class ValidationResult
    {
        public ValidationResult(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}

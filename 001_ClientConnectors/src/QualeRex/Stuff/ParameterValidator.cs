using Evvetia.Common.Infrastructure;
using System.Diagnostics;
using System.ServiceModel.Dispatcher;

namespace QualeRex.Stuff
{
    /// <summary>
    /// Parameter inspector that writes one Info line per completed operation, in the form
    /// "OperationName - milliseconds".
    /// </summary>
    public class ParameterValidator : IParameterInspector
    {
        private readonly ILogger _logger;
        Stopwatch sw = new Stopwatch();
        public ParameterValidator(ILogger logger)
        {
            _logger = logger;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
        {
            sw.Stop();
            _logger.Info($"{operationName} - {sw.ElapsedMilliseconds}");
            sw.Restart();
        }

        /// <summary>
        /// Returns null, so AfterCall never receives correlation state.
        /// </summary>
        public object BeforeCall(string operationName, object[] inputs) => null;
    }
}

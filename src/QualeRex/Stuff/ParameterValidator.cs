using Evvetia.Common.Infrastructure;
using System.Diagnostics;
using System.ServiceModel.Dispatcher;

namespace QualeRex.Stuff
{
    /// <summary>
    /// Parameter inspector that writes one Info line per completed operation, in the form
    /// "OperationName - milliseconds", timed from BeforeCall to AfterCall of that call.
    /// </summary>
    public class ParameterValidator : IParameterInspector
    {
        private readonly ILogger _logger;
        public ParameterValidator(ILogger logger)
        {
            _logger = logger;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
        {
            var sw = (Stopwatch)correlationState;
            sw.Stop();
            _logger.Info($"{operationName} - {sw.ElapsedMilliseconds}");
        }

        /// <summary>
        /// Each call gets its own stopwatch, handed to AfterCall as correlation state.
        /// </summary>
        public object BeforeCall(string operationName, object[] inputs) => Stopwatch.StartNew();
    }
}

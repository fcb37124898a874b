/*
 * Forwards EWS client trace output to the component logger. The trace type string is mapped to a
 * LogEventType by comparing it with TraceFlags names. Unrecognized types produce an error entry
 * followed by the trace text at verbose level, so no trace is lost.
 */
using Enterprise.Common.Logging;
using Microsoft.Exchange.WebServices.Data;

namespace ExchangeWebServicesMailSender
{
    public sealed class EwsTraceListener : ITraceListener
    {
        private readonly IComponentLogger<LogEventType> _logger;

        public EwsTraceListener(IComponentLogger<LogEventType> logger)
        {
            _logger = logger;
        }

        public void Trace(string traceType, string traceMessage)
        {
            LogEventType logEventType;
            if (TryGetLogEventType(traceType, out logEventType))
            {
                _logger.Write(traceMessage, logEventType);
            }
            else
            {
                // The trace type is logged separately so the unmapped type can be spotted next to
                // the message written below.
                _logger.WriteError("Failed to get LogEventType from traceType: " + traceType);

                _logger.WriteVerbose(traceMessage);
            }
        }

        private static bool TryGetLogEventType(string traceType, out LogEventType logEventType)
        {
            // An out parameter must be assigned on every path. This default is not meaningful when
            // the method returns false.
            logEventType = LogEventType.Request;

            // Compares against the enum member's name. For example,
            // TraceFlags.EwsRequest.ToString() gives "EwsRequest".
            if (traceType == TraceFlags.EwsRequest.ToString())
            {
                logEventType = LogEventType.Request;
                return true;
            }

            if (traceType == TraceFlags.EwsResponse.ToString())
            {
                logEventType = LogEventType.Response;
                return true;
            }

            if (traceType == TraceFlags.DebugMessage.ToString())
            {
                logEventType = LogEventType.DebugMessage;
                return true;
            }

            return false;
        }
    }
}

/*
 * Tests the logger's trace filter through reflection. Allowed sets the private module mask on the
 * IonLogger singleton, calls the private TraceAllowed for console output, and restores the old
 * mask in finally. The cases show that service module names are checked against the mask bit of
 * the module they log for, and that level names compare in severity order.
 */
using System.Reflection;
using Ion.Framework.Logging;
using Xunit;

namespace Ion.Framework.Tests
{
    public class TraceModuleMaskTests
    {
        private static bool Allowed(TraceModule mask, TraceModule module, TraceLevel level)
        {
            IonLogger logger = IonLogger.GetInstance();
            FieldInfo maskField = typeof(IonLogger).GetField("m_TraceModuleMask", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo traceAllowed = typeof(IonLogger).GetMethod("TraceAllowed", BindingFlags.NonPublic | BindingFlags.Instance);
            object previous = maskField.GetValue(logger);
            try
            {
                maskField.SetValue(logger, mask);
                // Only the mask is swapped; the console level stays as the logger holds it.
                return (bool)traceAllowed.Invoke(logger, new object[] { TraceDestination.Console, module, level });
            }
            finally
            {
                maskField.SetValue(logger, previous);
            }
        }

        [Fact]
        public void EntryUnderAServiceModuleNamePassesTheMaskOfTheModuleItMeans()
        {
            // RTSPSERVICE (Ion.Services.Media) logs for Rtsp, BUSSTANDARD (Ion.Services.Ports) for
            // SerialPort, Services for System.
            Assert.True(Allowed(TraceModule.Rtsp, TraceModule.RTSPSERVICE, TraceLevel.INFO));
            // Clearing only Rtsp from All blocks RTSPSERVICE, so the entry is filtered by the Rtsp
            // bit.
            Assert.False(Allowed(TraceModule.All & ~TraceModule.Rtsp, TraceModule.RTSPSERVICE, TraceLevel.INFO));
            Assert.True(Allowed(TraceModule.SerialPort | TraceModule.System, TraceModule.BUSSTANDARD, TraceLevel.Warning));
            // Services needs the System bit, which this mask lacks, even though BUSSTANDARD passes
            // with SerialPort.
            Assert.False(Allowed(TraceModule.SerialPort, TraceModule.Services, TraceLevel.Warning));
        }

        [Fact]
        public void LevelNamesKeepTheSeverityOrder()
        {
            // Console level Verbose by default: Warning/ERROR pass, Diagnostic does not; Off stops all.
            Assert.True(Allowed(TraceModule.All, TraceModule.System, TraceLevel.WARNING));
            Assert.False(Allowed(TraceModule.All, TraceModule.System, TraceLevel.Debug7));
            // TLVL_DISABLED must compare below Critical in the level enum's order.
            Assert.True(TraceLevel.TLVL_DISABLED < TraceLevel.Critical);
        }
    }
}

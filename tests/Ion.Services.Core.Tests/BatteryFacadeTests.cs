/*
 * Checks BatteryFacade's charging window against a BatteryAccess subclass that reports limits of 0
 * to 45 and records the last disable call. 30 allows charging, 50 disables the charger, and a
 * return to 30 enables it again.
 */
using System;
using System.Reflection;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.Battery;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// The battery's charging window, on a battery access whose limits are 0 to 45 °C.
    /// </summary>
    public class BatteryFacadeTests
    {
        private sealed class BatteryAccess : IonServicesCoreUnmanaged
        {
            /// <summary>
            /// Null until SetUnmanagedDisableCharger is called; after that it holds the last value
            /// the facade passed.
            /// </summary>
            public bool? ChargerDisabled;

            public override IonResult GetUnmanagedChargingTemperatureLimit(IntPtr pUnmanagedInstance, ref int min, ref int max)
            {
                min = 0;
                max = 45;
                return IonResult.Success;
            }

            public override IonResult SetUnmanagedDisableCharger(IntPtr pUnmanagedInstance, bool disabled)
            {
                ChargerDisabled = disabled;
                return IonResult.Success;
            }

            /// <summary>
            /// Left empty because the handle given to the facade is not a real instance, so there
            /// is nothing to release.
            /// </summary>
            public override void BatteryReleaseUnmanagedInstance(IntPtr pInstance)
            {
            }
        }

        [Fact]
        public void ChargingStopsAboveTheUpperLimit()
        {
            var access = new BatteryAccess();
            // CreateInstance gets its handle from the board, which has no battery here.
            var facade = (BatteryFacade)typeof(BatteryFacade)
                .GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new[] { typeof(IntPtr), typeof(IonServicesCoreUnmanaged), typeof(ILogger) }, null)
                .Invoke(new object[] { new IntPtr(1), access, IonLogger.GetInstance() });
            using (facade)
            {
                facade.CheckBatteryTemperature(30);
                Assert.False(facade.IsChargingDisabled());

                // 50 is above the upper limit of 45, so the facade disables charging and passes
                // true to the battery access.
                facade.CheckBatteryTemperature(50);
                Assert.True(facade.IsChargingDisabled());
                Assert.True(access.ChargerDisabled);

                // Back inside 0 to 45, charging is enabled again.
                facade.CheckBatteryTemperature(30);
                Assert.False(facade.IsChargingDisabled());
            }
        }
    }
}

/*
 * Tests framework rules on shared singletons. A component's setters are checked against attribute
 * metadata registered with the service manager. AttributeValidation's list and range helpers are
 * tested directly. The health check manager reports the worst state and its emulated conditions. A
 * UTF-8 string keeps its bytes through VariantList serialization. The health test removes its
 * handler and registrations in finally, so the singleton is left as it was found.
 */
using System;
using System.Runtime.InteropServices;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Xunit;

namespace Ion.Framework.Tests
{
    /// <summary>
    /// A published component whose setters check their values as the service parts' do.
    /// </summary>
    public class ValidatedComponent : ApiObject
    {
        /// <summary>
        /// Starts at 1, the lower bound of PossibleValues "1 - 5".
        /// </summary>
        private int m_Level = 1;
        private string m_Label = string.Empty;

        public ValidatedComponent(string componentName)
            : base(0, componentName, false)
        {
        }

        /// <summary>
        /// For this "#.level" entry, the setter looks up ComponentName + ".level", which here is
        /// "validatedcomponent_1.level".
        /// </summary>
        [Property(ComponentAttributeName = "#.level", PossibleValues = "1 - 5", ReadAccess = 1, WriteAccess = 16)]
        public int Level
        {
            get { return m_Level; }
            set
            {
                // Validate runs before the assignment, so a refused value throws and m_Level keeps
                // its old value, which the test reads back after the throw.
                AttributeValidation.Validate(this, ComponentName + ".level", value);
                m_Level = value;
            }
        }

        /// <summary>
        /// With MaxSize 4, "abcd" passes and "abcde" (5 characters) is refused.
        /// </summary>
        [Property(ComponentAttributeName = "#.label", MaxSize = 4, ReadAccess = 1, WriteAccess = 16)]
        public string Label
        {
            get { return m_Label; }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".label", value);
                m_Label = value;
            }
        }
    }

    public class FrameworkRulesTests
    {
        [Fact]
        public void ValidateRefusesValuesOutsideTheRegisteredAttribute()
        {
            ValidatedComponent component = new ValidatedComponent("validatedcomponent_1");
            // The attributes are registered before the first setter call that validates against
            // them.
            ServiceManager.GetInstance().RegisterComponentAttributes(component);

            component.Level = 5;
            // 6 lies above the range 1 - 5, and the 5 set just before is still there afterwards.
            Assert.Throws<InvalidRangeException>(() => component.Level = 6);
            Assert.Equal(5, component.Level);

            component.Label = "abcd";
            Assert.Throws<InvalidRangeException>(() => component.Label = "abcde");
            Assert.Equal("abcd", component.Label);
        }

        [Fact]
        public void OffsetsMayBeNegativeButPositionsMayNot()
        {
            // The last argument allows negatives: with it "-0.5,0.25" passes, and without it the
            // -0.5 fails; "0.5" fails because it has one value where two are wanted.
            Assert.True(AttributeValidation.CheckComaSeparated01Values("-0.5,0.25", 2, true));
            Assert.False(AttributeValidation.CheckComaSeparated01Values("-0.5,0.25", 2, false));
            Assert.False(AttributeValidation.CheckComaSeparated01Values("0.5", 2, false));
            // The first argument is the expected count: "1, 3,5" holds three numbers, the space
            // being ignored, so 3 passes and 4 fails.
            Assert.True(AttributeValidation.CheckIntList(3, "1, 3,5"));
            Assert.False(AttributeValidation.CheckIntList(4, "1, 3,5"));
        }

        [Fact]
        public void HealthStatusIsTheWorstStateAndEmulatedConditionsAreReported()
        {
            HealthCheckManager manager = HealthCheckManager.GetInstance();
            manager.Register("rulestest_a", "internalservice", "A");
            manager.Register("rulestest_b", "internalservice", "B");
            manager["rulestest_a"] = HealthCheckState.healthy;
            manager["rulestest_b"] = HealthCheckState.degraded;
            // One healthy and one degraded component export as "degraded", the worse of the two.
            Assert.Equal("degraded", manager.ExportHealthCheckStatus());

            HealthCondition reported = HealthCondition.Nothreat;
            // The handler keeps the latest condition reported, starting from Nothreat.
            HealthConditionChanged handler = (type, before, after, args) => reported = after;
            manager.HealthCheckConditionChanged += handler;
            try
            {
                // Emulating Defcon_2 on Cpu raises the event with Defcon_2 and makes it the
                // current condition over ALL_HEALTH_COND_LIST.
                manager.ChangeHealthConditionEmulation(true, HealthConditionType.Cpu, HealthCondition.Defcon_2);
                Assert.Equal(HealthCondition.Defcon_2, reported);
                Assert.Equal(HealthCondition.Defcon_2, manager.CurrentHealthCondition(HealthCheckManager.ALL_HEALTH_COND_LIST));
                // Ending the emulation reports Nothreat, and Defcon_2 remains as the Cpu type's
                // previous condition.
                manager.ChangeHealthConditionEmulation(false, HealthConditionType.Cpu, HealthCondition.Defcon_2);
                Assert.Equal(HealthCondition.Nothreat, reported);
                Assert.Equal(HealthCondition.Defcon_2, manager.PreviousHealthCondition(HealthConditionType.Cpu));
            }
            finally
            {
                // The manager is a singleton, so the handler and both test entries are removed
                // even when an assert fails.
                manager.HealthCheckConditionChanged -= handler;
                manager.Unregister("rulestest_a");
                manager.Unregister("rulestest_b");
            }
        }

        [Fact]
        public void Utf8StringsKeepTheirBytesOnTheWire()
        {
            VariantList list = new VariantList();
            list.InsertUTF8String("é", 7);
            IntPtr data;
            // The returned size is the byte count of unmanaged memory, which
            // VariantListReleaseStream frees once the bytes are copied out.
            int size = list.SerializeToUnmanaged(out data);
            byte[] bytes = new byte[size];
            Marshal.Copy(data, bytes, 0, size);
            VariantList.VariantListReleaseStream(data);

            // Length prefix 3 (two UTF-8 bytes and the terminator), then the bytes.
            int at = Array.IndexOf(bytes, (byte)0xC3);
            // 'é' is 0xC3 0xA9 in UTF-8; 0xC3 must sit past the start so that two length bytes can
            // precede it.
            Assert.True(at > 2);
            // The length is read little-endian, low byte first.
            Assert.Equal(3, bytes[at - 2] | (bytes[at - 1] << 8));
            Assert.Equal(0xA9, bytes[at + 1]);
            Assert.Equal(0, bytes[at + 2]);
        }
    }
}

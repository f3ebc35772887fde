/*
 * Builds payload parameters, each with a name, a current value and a maximum value tied to an
 * owning payload id, either from a PayloadParameterConfiguration or by copying an existing
 * parameter. Copies made from another parameter draw a fresh InternalId from a static counter
 * shared by all instances, counting down from the value last given to UpdateMaxUniqueId, and are
 * then entered in ObjectRegistry. Configuration-built parameters are not registered and keep
 * InternalId at zero. Name, Value and MaxValue carry Property attributes for the
 * PayloadManagerService, and ToString renders name and value, traced unless a configuration flag
 * turns tracing off.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Config;
using Ion.Framework.Service;
using Ion.Services.Core;

namespace Ion.Services.Ports.Data
{
    /// <summary>
    /// Class containing information about a PayloadParameter data object.
    /// </summary>
    public class PayloadParameter : DataObject, IPayloadParameter
    {
        /// <summary>
        /// Last InternalId handed out; each copy-constructor call lowers it by one, so ids run
        /// downward from the seed, e.g. after UpdateMaxUniqueId(0) successive copies get -1, -2,
        /// -3.
        /// </summary>
        private static int maxUniqueId;

        /// <summary>
        /// Constructor for creating a parameter from base configuration
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PayloadParameter(PayloadParameterConfiguration ppcDefault)
        {
            using (new Tracer())
            {
                this.UniqueId = ppcDefault.UniqueId;
                // Stays 0 when no payload is given; the payload overload overwrites it after this
                // constructor returns.
                this.PayloadId = 0;

                this.Name = ppcDefault.Name;
                // The starting value is the configuration's minimum, not a separate default.
                this.Value = ppcDefault.MinValue;
                this.MaxValue = ppcDefault.MaxValue;
            }
        }

        /// <summary>
        /// Constructor for creating a parameter from base configuration with supporting payload
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PayloadParameter(IPayload payload, PayloadParameterConfiguration configuration) : this(configuration)
        {
            using (new Tracer(payload, configuration))
            {
                // Runs after the chained constructor has copied the configuration, replacing its
                // PayloadId of 0 with the owning payload's id.
                this.PayloadId = payload.Id;
            }
        }

        /// <summary>
        /// Constructor for making a new payload parameter that has the provided parameter as a default
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PayloadParameter(int id, IPayload payload, PayloadParameter defaultParameter)
        {
            using (new Tracer(id, payload, defaultParameter))
            {
                // Checked before any member of defaultParameter is read, so a null default fails
                // with an ArgumentException instead of a NullReferenceException.
                if (defaultParameter == null)
                {
                    throw new ArgumentException($"Cannot build {typeof(PayloadParameter)} because input preset is null.");
                }

                this.UniqueId = defaultParameter.UniqueId;

                this.Id = id;
                this.PayloadId = payload.Id;

                this.Name = defaultParameter.Name;
                this.Value = defaultParameter.Value;
                this.MaxValue = defaultParameter.MaxValue;

                // Lowers the shared counter and writes the result back, so the next copy receives
                // the next lower number.
                this.InternalId = PayloadParameter.maxUniqueId - 1;
                PayloadParameter.maxUniqueId = this.InternalId;

                // Called last so the registry receives an instance whose fields are already set.
                this.RegisterDataObject();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterDataObject()
        {
            using (new Tracer())
            {
                ObjectRegistry.Register(this.GetDataObjectName("parameter"), this);
            }
        }

        /// <summary>
        /// Seeds the counter read by the copy constructor; call it before creating copies so their
        /// InternalIds start just below the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateMaxUniqueId(int maxUniqueId)
        {
            using (new Tracer(maxUniqueId))
            {
                PayloadParameter.maxUniqueId = maxUniqueId;
            }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public override Int32 Id { [MethodImpl(MethodImplOptions.NoInlining)] get => base.Id; }

        public Int32 InternalId { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        public String InstanceName { [MethodImpl(MethodImplOptions.NoInlining)] get => null; }

        /// <summary>
        /// Id of the owning payload.
        /// Need this for configuration serialization.
        /// </summary>
        public Int32 PayloadId { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public String FullName { [MethodImpl(MethodImplOptions.NoInlining)] get => null; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [Property(ServiceName = "PayloadManagerService", IsCodeDefined = true, HttpServiceName = "io", ReadAccess = AccessLevel.Guest, IsPublic = true, ComponentAttributeName = "#.name", MinSize = 0, MaxSize = 20)]
        public String Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// PossibleValues names ParameterValueRange, whose getter returns null.
        /// </summary>
        [Property(ServiceName = "PayloadManagerService", IsCodeDefined = true, HttpServiceName = "io", ReadAccess = AccessLevel.Guest, IsPublic = true, ComponentAttributeName = "#.value", PossibleValues = nameof(PayloadParameter.ParameterValueRange), IsPossibleValuesDynamic = true)]
        public Int32 Value { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public String ParameterValueRange { [MethodImpl(MethodImplOptions.NoInlining)] get => null; }

        [Property(ServiceName = "PayloadManagerService", IsCodeDefined = true, HttpServiceName = "io", ReadAccess = AccessLevel.Guest, IsPublic = true, ComponentAttributeName = "#.maxvalue")]
        public Int32 MaxValue { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            // Read on every call; with the default of false, a Tracer wraps the formatting.
            Boolean disableTracing = new Config().GetBoolean("ION_PAYLOAD_PARAMETER_DISABLE_TRACING", "Determines whether to not log trace messages during payload parameter to string operations", false);
            // A null resource in a using statement is allowed and nothing is disposed, so tracing
            // is simply skipped.
            using (disableTracing ? null : new Tracer())
            {
                // For example, Name "Gain" and Value 5 give "Gain 5".
                return $"{Name} {Value}";
            }
        }
    }
}

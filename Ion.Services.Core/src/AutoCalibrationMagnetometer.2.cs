/*
 * Implements a three-axis magnetometer that reports a null measuring unit, parses every
 * calibration string to an empty list, disposes only through its base class and offers no event
 * subscribers.
 */
using System.Collections.Generic;
using System.Collections;
using Ion.Common;
using Ion.Framework;

namespace Ion.Services.Core
{
    public class AutoCalibrationMagnetometer : Base3AxisVector, IEventSubscribers
    {
        #region Public

        public override string MeasuringUnit
        {
            get
            {
                return null;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// The iterator yields nothing, so anyone enumerating the subscribers gets an empty
        /// sequence.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            yield break;
        }

        #endregion

        #region Protected

        protected override List<int> ParseCalibration(string CalibrationString)
        {
            return new List<int>();
        }

        #endregion
    }
}

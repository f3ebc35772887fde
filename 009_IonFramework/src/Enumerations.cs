using System;

namespace Ion.Framework {

    /// <summary>
    /// Results for each attribute; none is 0, so an unset status never reads as ok.
    /// </summary>
    public enum AttributeStatus {
        none             = 0,
        ok               = 1,
        invalid          = 2,
        unknown          = 3,
        notwritable      = 4,
        noaccess         = 5,
        wrongversion     = 6,
        nochange         = 7,
    }

    /// <summary>
    /// Its only member is 0, so this enum carries no bits.
    /// </summary>
    [Flags]
    public enum AuditFilter {
        all
    }
    
    [Flags]
    public enum ConfigurationFilter {
        all,
        memory,
        persistent,
    }

    [Flags]
    public enum DeviceInfoFilter {
        all,
        hardware,
        application,
    }

    public enum HealthCheckErrorCode {
        unknown, initialization, internal_error, service_not_found,
        database_creation_failure, network_port_conflict,
        open_failure, invalid_data_format,
    }

    public enum HealthCheckState {
        unknown, healthy, degraded, critical,
    }

    /// <summary>
    /// all is 0 and the other members are single bits, so all means no filter bit is set.
    /// </summary>
    [Flags]
    public enum LogFilter {
        /// <summary>
        /// All logs
        /// </summary>
        all,
        /// <summary>
        /// System logs
        /// </summary>
        os = 0x01, // 1
        /// <summary>
        /// Memory logs
        /// </summary>
        memory = 0x02, //2
        /// <summary>
        /// Persistent logs
        /// </summary>
        persistent = 0x04, //4
        /// <summary>
        /// Bootup logs
        /// </summary>
        bootup = 0x08,
        /// <summary>
        /// Firmware logs
        /// </summary>
        firmware = 0x10,
    }

    [Flags]
    public enum StatisticFilter {
        all,
        recorded,
        instance,
    }

	public enum SystemFailure
	{
		disk,
		memory,
		cpu,
		serialport,
		led,
		usb,
		ethernet,
	}

    /// <summary>
    /// all is 0 and the others are single bits; a set of 0x05 means logs and statistics.
    /// </summary>
    [Flags]
    public enum SystemInfoType {
        all = 0x00, logs = 0x01, deviceinfo = 0x02, statistics = 0x04, configuration = 0x08, audit = 0x10, nvr = 0x20, healthcheck = 0x40,
    }

    #region PTZ
    /// <summary>
    /// Defines PTZ protocol
    /// </summary>
    public enum PtzProtocol {
        none,
        pelcod,
        kalatelascii,
    }
    #endregion
}

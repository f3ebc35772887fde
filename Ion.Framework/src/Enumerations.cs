/*
 * Defines the named value sets the framework passes between services: attribute results, filters,
 * health codes and states, system failures, info types and PTZ protocols. The enums marked Flags
 * are bit masks. In each of them `all` is 0, and the other members are separate bits that callers
 * combine with `|`. The enums without Flags are plain codes, and each value stands for exactly one
 * case.
 */
using System;

namespace Ion.Framework {

    /// <summary>
    /// Every value is set explicitly and runs from 0 to 10 with no gaps.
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
        // Members other parts name.
        notsupported = 8,
        rebootrequired = 9,
        inprogress = 10,
    }

    /// <summary>
    /// The only member is `all`, which is implicitly 0, so no bit is ever set.
    /// </summary>
    [Flags]
    public enum AuditFilter {
        all
    }
    
    /// <summary>
    /// `all`, `memory` and `persistent` take 0, 1 and 2 implicitly. `public` is pinned to 4 so the
    /// three bits stay distinct; for example, memory | public is 5.
    /// </summary>
    [Flags]
    public enum ConfigurationFilter {
        all,
        memory,
        persistent,
        // Members other parts name.
        @public = 0x4,
    }

    /// <summary>
    /// `hardware` is 1 and `application` is 2, so asking for both gives 3.
    /// </summary>
    [Flags]
    public enum DeviceInfoFilter {
        all,
        hardware,
        application,
    }

    /// <summary>
    /// `unknown` through `invalid_data_format` take 0 to 7 implicitly, and the explicit values
    /// continue from 8. Inserting a member among the implicit ones would push `invalid_data_format`
    /// to 8, which collides with `storage_full`.
    /// </summary>
    public enum HealthCheckErrorCode {
        unknown, initialization, internal_error, service_not_found,
        database_creation_failure, network_port_conflict,
        open_failure, invalid_data_format,
        // Members other parts name.
        storage_full = 8,
        hardware_encoder_reset = 9,
        video_stalled = 10,
        external_ptz_not_responding = 11,
        ptz_devices_faulty = 12,
        certification_mode = 13,
        corrupt_archive = 14,
        cpu_temperature_failure = 15,
        failed_storage_write = 16,
        invalid_renderer = 17,
        etx_useful_disabled = 18,
        no_storage = 19,
        product_not_defined = 20,
        unsupported_bootloader_detected = 21,
        image_quality_invalid = 22,
        video_signal_loss = 23,
    }

    /// <summary>
    /// The implicit members take 0 to 3, and `disabled` and `initializing` continue at 4 and 5.
    /// </summary>
    public enum HealthCheckState {
        unknown, healthy, degraded, critical,
        // Members other parts name.
        disabled = 4,
        initializing = 5,
    }

    /// <summary>
    /// `all` is 0, so it carries no bit. A request for os | persistent is 0x01 | 0x04, which is 5.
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

    /// <summary>
    /// `recorded` is 1 and `instance` is 2. `all`, at 0, adds no bit when combined with them.
    /// </summary>
    [Flags]
    public enum StatisticFilter {
        all,
        recorded,
        instance,
    }

	/// <summary>
	/// This is not a Flags enum: disk through ethernet are the sequential codes 0 to 6, one per
	/// failed subsystem.
	/// </summary>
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
    /// Each member is a distinct power of two up to 0x400. For example, logs | healthcheck gives
    /// 0x41.
    /// </summary>
    [Flags]
    public enum SystemInfoType {
        all = 0x00, logs = 0x01, deviceinfo = 0x02, statistics = 0x04, configuration = 0x08, audit = 0x10, nvr = 0x20, healthcheck = 0x40,
        // Members other parts name.
        profiler = 0x80,
        services = 0x100,
        windowsevents = 0x200,
        alerthistory = 0x400,
    }

    #region PTZ
    /// <summary>
    /// Defines PTZ protocol
    /// </summary>
    public enum PtzProtocol {
        /// <summary>
        /// `none`, `pelcod` and `kalatelascii` take 0 to 2 implicitly, and the explicit values
        /// continue without gaps up to 29.
        /// </summary>
        none,
        pelcod,
        kalatelascii,
        // Members other parts name.
        dranetiad = 3,
        kedacom = 4,
        onvifcontinuous = 5,
        ptcr1000 = 6,
        ophir = 7,
        privaren = 8,
        virtualptz = 9,
        zenvoniacan = 10,
        dewarpingovertcp = 11,
        immeprivarencan = 12,
        onvif = 13,
        czm007 = 14,
        canon = 15,
        flirgige = 16,
        harrisdirect = 17,
        kedacomhd = 18,
        ophirrf = 19,
        cbm = 20,
        wavecontroller = 21,
        presidio = 22,
        privaren100 = 23,
        ptl11 = 24,
        rceptz = 25,
        sensor = 26,
        sensormotiong = 27,
        sony = 28,
        wvcu980 = 29,
    }
    #endregion
}

/*
 * Shared constants: user names, three store identifiers, a time zone list, and password validation
 * settings, with the CytaLin settings copied from the defaults. Const strings are compiled into
 * each caller. The static readonly fields are set once, in declaration order, when the class is
 * first initialized.
 */
using System;

namespace Ion.Services.Core.Common
{
    public class SystemConstants
    {
        /// <summary>
        /// Const values are copied into calling assemblies at compile time, so changing one
        /// requires rebuilding every assembly that uses it.
        /// </summary>
        public const string SystemUser = "system";

        public const string AdminUser = "admin";
        public const string AltAdminUser = "administrator";
        /// <summary>
        /// Guid cannot be const, so these are static readonly and parsed from text at type
        /// initialization; a malformed literal would throw TypeInitializationException on first
        /// use.
        /// </summary>
        public static readonly Guid FirmareUpdateStore = new Guid("86955C1D-EAC2-4839-9E5B-FA43AED3B195");
        public static readonly Guid NetshStore = new Guid("F2C6D042-4A28-4A09-BE18-FEC093FF20AA");
        public static readonly Guid AiModelStore = new Guid("32A614A7-7846-4A20-91A1-06EBB9D7451C");

        /// <summary>
        /// Entries are separated by ';' with none at the end, so splitting on ';' gives one entry
        /// per zone. Each entry starts with "(GMT+hh:mm)" or "(GMT-hh:mm)", or with "(GMT)" for
        /// zero offset.
        /// </summary>
        public const string TimeZoneList = "(GMT-12:00) International Date Line West;(GMT-11:00) Coordinated Universal Time-11;(GMT-11:00) Samoa;(GMT-10:00) Hawaii;(GMT-09:00) Alaska;(GMT-08:00) Baja California;(GMT-08:00) Pacific Time (US & Canada);(GMT-07:00) Arizona;(GMT-07:00) Chihuahua, La Paz, Mazatlan - New;(GMT-07:00) Chihuahua, La Paz, Mazatlan - Old;(GMT-07:00) Mountain Time (US & Canada);(GMT-06:00) Central America;(GMT-06:00) Central Time (US & Canada);(GMT-06:00) Guadalajara, Mexico City, Monterrey - Old;(GMT-06:00) Saskatchewan;(GMT-05:00) Bogota, Lima, Quito;(GMT-05:00) Eastern Time (US & Canada);(GMT-05:00) Indiana (East);(GMT-04:30) Caracas;(GMT-04:00) Asuncion;(GMT-04:00) Atlantic Time (Canada);(GMT-04:00) Cuiaba;(GMT-04:00) Georgetown, La Paz, Manaus, San Juan;(GMT-04:00) Santiago;(GMT-03:30) Newfoundland;(GMT-03:00) Brasilia;(GMT-03:00) Buenos Aires;(GMT-03:00) Cayenne, Fortaleza;(GMT-03:00) Greenland;(GMT-03:00) Montevideo;(GMT-02:00) Coordinated Universal Time-02;(GMT-02:00) Mid-Atlantic;(GMT-01:00) Azores;(GMT-01:00) Cape Verde Is.;(GMT) Casablanca;(GMT) Coordinated Universal Time;(GMT) Greenwich Mean Time, Dublin, Edinburgh, Lisbon, London;(GMT) Monrovia, Reykjavik;(GMT+01:00) Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna;(GMT+01:00) Belgrade, Bratislava, Budapest, Ljubljana, Prague;(GMT+01:00) Brussels, Copenhagen, Madrid, Paris;(GMT+01:00) Sarajevo, Skopje, Warsaw, Zagreb;(GMT+01:00) West Central Africa;(GMT+02:00) Amman;(GMT+02:00) Athens, Bucharest, Istanbul;(GMT+02:00) Beirut;(GMT+02:00) Cairo;(GMT+02:00) Damascus;(GMT+02:00) Harare, Pretoria;(GMT+02:00) Helsinki, Kyiv, Riga, Sofia, Tallinn, Vilnius;(GMT+02:00) Jerusalem;(GMT+02:00) Minsk;(GMT+02:00) Windhoak;(GMT+03:00) Baghdad;(GMT+03:00) Kuwait, Riyadh;(GMT+03:00) Moscow, St. Petersburg, Volgograd;(GMT+03:00) Nairobi;(GMT+03:30) Tehran;(GMT+04:00) Abu Dhabi, Muscat;(GMT+04:00) Baku;(GMT+04:00) Caucasus Standard Time;(GMT+04:00) Port Louis;(GMT+04:00) Tbilisi;(GMT+04:00) Yerevan;(GMT+04:30) Kabul;(GMT+05:00) Ekaterinburg;(GMT+05:00) Islamabad, Karachi;(GMT+05:00) Tashkent;(GMT+05:30) Chennai, Kolkata, Mumbai, New Delhi;(GMT+05:30) Sri Jayawardenepura;(GMT+05:45) Kathmandu;(GMT+06:00) Astana;(GMT+06:00) Dhaka;(GMT+06:00) Novosibirsk;(GMT+06:30) Yangon (Rangoon);(GMT+07:00) Bangkok, Hanoi, Jakarta;(GMT+07:00) Krasnoyarsk;(GMT+08:00) Beijing, Chongqing, Hong Kong, Urumqi;(GMT+08:00) Irkutsk;(GMT+08:00) Kuala Lumpur, Singapore;(GMT+08:00) Perth;(GMT+08:00) Taipei;(GMT+08:00) Ulaanbaatar;(GMT+09:00) Osaka, Sapporo, Tokyo;(GMT+09:00) Seoul;(GMT+09:00) Yakutsk;(GMT+09:30) Adelaide;(GMT+09:30) Darwin;(GMT+10:00) Brisbane;(GMT+10:00) Canberra, Melbourne, Sydney;(GMT+10:00) Guam, Port Moresby;(GMT+10:00) Hobart;(GMT+10:00) Vladivostok;(GMT+11:00) Magadan, Solomon Is., New Caledonia;(GMT+12:00) Auckland, Wellington;(GMT+12:00) Coordinated Universal Time+12;(GMT+12:00) Fiji;(GMT+12:00) Petropavlovsk-Kamchatsky - Old;(GMT+13:00) Nuku'alofa";

        // Default password validation parameter
        public static readonly string DefaultPasswordValidationPattern = "^((?=.*?[A-Z])(?=.*?[a-z])(?=.*?[0-9])|(?=.*?[A-Z])(?=.*?[a-z])(?=.*?[^a-zA-Z0-9])|(?=.*?[A-Z])(?=.*?[0-9])(?=.*?[^a-zA-Z0-9])|(?=.*?[a-z])(?=.*?[0-9])(?=.*?[^a-zA-Z0-9]))";
        /// <summary>
        /// The pattern above accepts a password holding at least three of four kinds: upper case,
        /// lower case, digit, other. For example, "abc12345" fails and "Abc12345" passes. The
        /// pattern does not check length, which these bounds of 8 and 32 cover.
        /// </summary>
        public static readonly int DefaultPasswordValidationMinLength = 8;
        public static readonly int DefaultPasswordValidationMaxLength = 32;

        // CytaLin password validation parameter
        public static readonly string DefaultCytalinPasswordValidationPattern = DefaultPasswordValidationPattern;
        /// <summary>
        /// Static initializers run in declaration order, so these copies depend on the default
        /// fields being declared above them; moved higher, they would read null and 0.
        /// </summary>
        public static readonly int DefaultCytalinPasswordValidationMinLength = DefaultPasswordValidationMinLength;
        public static readonly int DefaultCytalinPasswordValidationMaxLength = DefaultPasswordValidationMaxLength;
    }
}

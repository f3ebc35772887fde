using System.Collections.Generic;
using System.Text;
using Ion.Services.Core.Common.AssetGenerator;
using Ion.Clearance.Common;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;

namespace Ion.Services.Core.PerceptServices.QrCodeHelper
{
    /// <summary>
    /// Describes the information the garsaVik QR Code can contain and the error encountered while parsing it.
    /// </summary>
    class GarsavikQrCodeConfiguration : IQrCodeConfiguration
    {
        public QrCodeType QrCodeType { get; set; }

        public GarsavikQrCodeErrors ErrorCode { get; set; }

        public QrCodeFailureReason FailureReason => GetFailureReason(ErrorCode);

        /// <summary>
        /// The null-conditional makes this false when no login object is present.
        /// </summary>
        public bool CarriesWearerId => !string.IsNullOrWhiteSpace(GarsavikOfficerLogin?.Id);

        /// <summary>
        /// used by the UI for the Officer Id number the officer is logging in with.
        /// The Iterate SDK API Essentially wants the string "1" or "2", so we will generate that separately after login.
        /// </summary>
        public int OfficerIdNum { get; set; }
        public GarsavikLogin GarsavikOfficerLogin { get; set; }
        public List<GarsavikField> CustomField { get; set; }
        /// <summary>
        /// Collections and login are created up front so ToString and CarriesWearerId never meet
        /// null from construction.
        /// </summary>
        public GarsavikQrCodeConfiguration()
        {
            OfficerIdNum = 0;
            GarsavikOfficerLogin = new GarsavikLogin();
            CustomField = new List<GarsavikField>();
        }
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("GarsavikQrCodeConfiguration:");
            sb.AppendLine();
            sb.AppendLine($"Officer Id Num: {OfficerIdNum}");
            sb.AppendLine($"Officer Login: {GarsavikOfficerLogin}");

            for (int i = 0; i < CustomField.Count; i++)
            {
                sb.AppendLine($"CustomField_{i}: {CustomField[i]}");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Key errors and archive or XML errors each collapse into one reason; unlisted errors
        /// become InvalidCode.
        /// </summary>
        private static QrCodeFailureReason GetFailureReason(GarsavikQrCodeErrors errorCode)
        {
            switch (errorCode)
            {
                case GarsavikQrCodeErrors.Success:
                    return QrCodeFailureReason.None;
                case GarsavikQrCodeErrors.EncryptionKeyMissing:
                case GarsavikQrCodeErrors.DecryptFailed:
                    return QrCodeFailureReason.BadKey;
                case GarsavikQrCodeErrors.ArchiveCorrupted:
                case GarsavikQrCodeErrors.MissingConfigXml:
                case GarsavikQrCodeErrors.BadXml:
                    return QrCodeFailureReason.BadFormat;
                case GarsavikQrCodeErrors.OfficerMissing:
                    return QrCodeFailureReason.BadOfficer;
                default:
                    return QrCodeFailureReason.InvalidCode;
            }
        }
    }
}

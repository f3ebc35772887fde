/*
 * Fills in missing IVE marking keys when the configuration tied to
 * VideoInputIveMarkingConfiguration.xml has a non-empty root node. Each key is checked for null
 * and, if missing, written inside its own TransactionScope after Enlist(true) succeeds, with
 * Complete marking that single write to commit. A failed enlistment throws IonException with
 * IveMarkingSetFailed. OrientationEnabled becomes true, LensRPL_1 and ACS_1 copy their unsuffixed
 * counterparts, and the calibration rotation and translation keys get zero triples. The exception
 * is CalibrationRotation_1, whose default depends on a board check.
 */
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoInputIveMarkingConfiguration.xml", "configuration.xsd")]
    public class VideoInputIveMarkingConfiguration : Configuration
    {
        public VideoInputIveMarkingConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // An empty root node skips all seven fill-ins.
            if (info.RootNode.HasElements)
            {
                if (base["OrientationEnabled"] == null)
                {
                    // Ensure configuration files are backwards compatible
                    // with legacy files that did not use this default orientation parameter mapping.
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new IonException(ExceptionMessages.IveMarkingSetFailed, System.Array.Empty<object>());
                    }

                    // This is stored as a boolean true, unlike the calibration values below, which
                    // are strings.
                    base["OrientationEnabled"] = true;
                    ts.Complete();
                }

                //
                // Normalize legacy GSS configuration values.
                //
                if (base["LensRPL_1"] == null)
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new IonException(ExceptionMessages.IveMarkingSetFailed, System.Array.Empty<object>());
                    }

                    // LensRPL is not checked first, so whatever the indexer returns for it, null
                    // included, is what LensRPL_1 receives.
                    base["LensRPL_1"] = base["LensRPL"];
                    ts.Complete();
                }

                if (base["ACS_1"] == null)
                {
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(true))
                        {
                            throw new IonException(ExceptionMessages.IveMarkingSetFailed, System.Array.Empty<object>());
                        }

                        // WARNING: Accessing ACS value because will be copied to ACS_1
                        base["ACS_1"] = base["ACS"];
                        ts.Complete();
                    }
                }

                if (base["CalibrationRotation"] == null)
                {
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(true))
                        {
                            throw new IonException(ExceptionMessages.IveMarkingSetFailed, System.Array.Empty<object>());
                        }
                        // Rotation and translation are stored as comma-separated triples of three
                        // numbers; this default is all zeros.
                        base["CalibrationRotation"] = "0,0,0"; ;
                        ts.Complete();
                    }
                }

                // The board check sits inside the scope, after enlistment, so it runs only when
                // this key is missing.
                if (base["CalibrationRotation_1"] == null)
                {
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(true))
                        {
                            throw new IonException(ExceptionMessages.IveMarkingSetFailed, System.Array.Empty<object>());
                        }

                        // When IsBoardMatch returns true for the arguments given, 0,180,0 is
                        // stored; on any other board 180,0,0 is stored, so the two defaults differ
                        // in which component holds 180.
                        if (BoardInfoWrapper.IsBoardMatch(BoardInfoBoardType.KX2, 3, 3))
                        {
                            base["CalibrationRotation_1"] = "0,180,0";
                        }
                        else
                        {
                            base["CalibrationRotation_1"] = "180,0,0";
                        }

                        ts.Complete();
                    }
                }

                if (base["CalibrationTranslation"] == null)
                {
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(true))
                        {
                            throw new IonException(ExceptionMessages.IveMarkingSetFailed, System.Array.Empty<object>());
                        }
                        base["CalibrationTranslation"] = "0,0,0";
                        ts.Complete();
                    }
                }

                // Only the suffixed rotation varies by board; both translations default to 0,0,0.
                if (base["CalibrationTranslation_1"] == null)
                {
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(true))
                        {
                            throw new IonException(ExceptionMessages.IveMarkingSetFailed, System.Array.Empty<object>());
                        }
                        base["CalibrationTranslation_1"] = "0,0,0";
                        ts.Complete();
                    }
                }
            }
        }
    }
}

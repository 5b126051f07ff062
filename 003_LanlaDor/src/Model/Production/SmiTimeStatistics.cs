/*
 * Accumulates timing statistics for one keyed step. It holds the most recent step and action
 * durations, plus running counts and totals split by outcome: next step, repeat or reject.
 * getSummary folds this instance's own current times into the totals for its action type and then
 * zeroes them. addStep folds another instance's current times into this one when the keys match.
 * Instances round-trip through Newtonsoft JSON: toJson drops null values, and fromJson copies
 * every field from a freshly deserialized object.
 */
using System;
using SyvoMex.Log;

namespace LanlaDor.Model.Production {
    public class SmiTimeStatistics {


        public const string KEY_SMI_ACTION_MESSAGE = " Message : ";

        public const string KEY_SMI_NB_TAGS = "Number of tags processed : ";

        public const string KEY_SMI_STEP_TIME = "Step time : ";

        public const string KEY_SMI_VERIFICATION_TIME = "Verification time : ";

        public const string KEY_SMI_USER_ACTION_CHOICE = "User Action : ";

        public const string KEY_DONE = " Done : ";

        public const string KEY_REPEAT = " Repeat : ";

        public const string KEY_REPEAT_NB_TAGS = "Number of repeat : ";

        public const string KEY_REJECT = " Reject : ";

        public const string KEY_REJECT_NB_TAGS = "Number of reject : ";

        /// <summary>
        /// StrActionType is compared against these with case-sensitive string Equals. Any other
        /// value, including the empty default, matches no branch in getSummary or addStep.
        /// </summary>
        public static string STR_NEXT_STEP = "Next Step";
        public static string STR_REPEAT = "Repeat";
        public static string STR_REJECT = "Reject";

        string m_strKey;
        string m_strName;
        string m_strMessage;
        int m_iTags;

        /// <summary>
        /// Incremented only by addStep, for every matching key whatever the action type. It can
        /// therefore exceed the sum of the done, repeat and reject counts when an action type
        /// matches none of them.
        /// </summary>
        int m_iGlobalStepDone = 0;

        /// <summary>
        /// Durations of the current step, which getSummary and addStep read. Null means not set,
        /// and toJson then omits the property.
        /// </summary>
        double? m_dStepTime = null;
        double? m_dActionTime = null;

        string m_strActionType = string.Empty;


        /// <summary>
        /// Per-outcome counters and totals. Each total stays null, and so is left out of JSON,
        /// until the first time something is added to that outcome.
        /// </summary>
        int m_iStepDone = 0;
        double? m_dDoneStepTime = null;
        double? m_dDoneActionTime = null;

        int m_iRepeat = 0;
        double? m_dRepeatStepTime = null;
        double? m_dRepeatActionTime = null;

        int m_iReject = 0;
        double? m_dRejectStepTime = null;
        double? m_dRejectActionTime = null;



        /// <summary>
        /// Marked JsonIgnore on its property, so it is not serialized. After fromJson it takes the
        /// deserialized object's default DateTime.
        /// </summary>
        DateTime m_timeStart;


        public SmiTimeStatistics() {

        }

        /// <summary>
        /// Field-by-field copy through copy(). The nullable doubles and strings copy as values or
        /// shared immutable references, so the new instance evolves independently.
        /// </summary>
        public SmiTimeStatistics(SmiTimeStatistics sts) {
            copy(sts);
        }

        public string StrKey { get => m_strKey; set => m_strKey = value; }
        public string StrName { get => m_strName; set => m_strName = value; }
        public string StrMessage { get => m_strMessage; set => m_strMessage = value; }
        public int ITags { get => m_iTags; set => m_iTags = value; }
        public int IGlobalStepDone { get => m_iGlobalStepDone; set => m_iGlobalStepDone = value; }
        public double? DStepTime { get => m_dStepTime; set => m_dStepTime = value; }
        public double? DActionTime { get => m_dActionTime; set => m_dActionTime = value; }
        public string StrActionType { get => m_strActionType; set => m_strActionType = value; }
        public int IStepDone { get => m_iStepDone; set => m_iStepDone = value; }
        public double? DDoneStepTime { get => m_dDoneStepTime; set => m_dDoneStepTime = value; }
        public double? DDoneActionTime { get => m_dDoneActionTime; set => m_dDoneActionTime = value; }
        public int IRepeat { get => m_iRepeat; set => m_iRepeat = value; }
        public double? DRepeatStepTime { get => m_dRepeatStepTime; set => m_dRepeatStepTime = value; }
        public double? DRepeatActionTime { get => m_dRepeatActionTime; set => m_dRepeatActionTime = value; }
        public int IReject { get => m_iReject; set => m_iReject = value; }
        public double? DRejectStepTime { get => m_dRejectStepTime; set => m_dRejectStepTime = value; }
        public double? DRejectActionTime { get => m_dRejectActionTime; set => m_dRejectActionTime = value; }

        [Newtonsoft.Json.JsonIgnore]
        public DateTime TimeStart { get => m_timeStart; set => m_timeStart = value; }



        void copy(SmiTimeStatistics sts) {
            m_strKey = sts.StrKey;
            m_strName = sts.StrName;
            m_strMessage= sts.StrMessage;
            m_iTags= sts.ITags;
            m_iGlobalStepDone = sts.IGlobalStepDone;
            m_dStepTime= sts.DStepTime;
            m_dActionTime= sts.DActionTime;
            m_strActionType= sts.StrActionType;
            m_iStepDone= sts.IStepDone;
            m_dDoneStepTime = sts.DDoneStepTime;
            m_dDoneActionTime = sts.DDoneActionTime;
            m_iRepeat = sts.IRepeat;
            m_dRepeatStepTime = sts.DRepeatStepTime;
            m_dRepeatActionTime = sts.DRepeatActionTime;
            m_iReject = sts.IReject;
            m_dRejectStepTime = sts.DRejectStepTime;
            m_dRejectActionTime = sts.DRejectActionTime;
            m_timeStart = sts.TimeStart;
        }


        /// <summary>
        /// Deserializes into a temporary instance, then copies all of its fields, overwriting every
        /// field here. Malformed JSON throws inside the try, as does the literal "null", which
        /// makes copy dereference null. Either way it is logged and returns false, with this
        /// instance unchanged.
        /// </summary>
        public bool fromJson(string json) {
            try {
                copy(Newtonsoft.Json.JsonConvert.DeserializeObject<SmiTimeStatistics>(json));
                return true;
            } catch (Exception e) {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }
        }


        public string toJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.JsonSerializerSettings() {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            });
        }


        /// <summary>
        /// Adds the current step and action times to the totals for m_strActionType and bumps that
        /// outcome's count. For example, a done total of 3.5 plus a step time of 1.2 gives 4.7,
        /// then the step time becomes 0. Nullable addition means a null current time turns that
        /// total into null.
        /// </summary>
        public void getSummary() {
            // A null action type would throw here. An unmatched one skips all branches, but the
            // current times are still reset below.
            if(m_strActionType.Equals(STR_NEXT_STEP)) {

                m_iStepDone += 1;

                if(!m_dDoneStepTime.HasValue) {
                    m_dDoneStepTime = 0;
                }

                if(!m_dDoneActionTime.HasValue) {
                    m_dDoneActionTime = 0;
                }

                m_dDoneStepTime = m_dDoneStepTime + m_dStepTime;
                m_dDoneActionTime = m_dDoneActionTime + m_dActionTime;

            } else if(m_strActionType.Equals(STR_REPEAT)) {

                m_iRepeat += 1;

                if(!m_dRepeatStepTime.HasValue) {
                    m_dRepeatStepTime = 0;
                }

                if(!m_dRepeatActionTime.HasValue) {
                    m_dRepeatActionTime = 0;
                }

                m_dRepeatStepTime = m_dRepeatStepTime + m_dStepTime;
                m_dRepeatActionTime = m_dRepeatActionTime + m_dActionTime;

            } else if(m_strActionType.Equals(STR_REJECT)) {

                m_iReject += 1;

                if(!m_dRejectStepTime.HasValue) {
                    m_dRejectStepTime = 0;
                }

                if(!m_dRejectActionTime.HasValue) {
                    m_dRejectActionTime = 0;
                }

                m_dRejectStepTime = m_dRejectStepTime + m_dStepTime;
                m_dRejectActionTime = m_dRejectActionTime + m_dActionTime;

            }

            // Reset to 0 rather than null, so after a summary these still serialize, as 0.
            m_dStepTime = 0;
            m_dActionTime = 0;

        }


        /// <summary>
        /// Merges another instance's current step into this one's counts and totals. It reads sts's
        /// DStepTime and DActionTime, not its accumulated totals, and changes neither sts nor this
        /// instance's current times. Unlike getSummary, it never resets anything. A null m_strKey
        /// or sts action type throws.
        /// </summary>
        public void addStep(SmiTimeStatistics sts) {

            if(m_strKey.Equals(sts.StrKey)) {

                // Counted before the action type is checked, so a matching key with an unknown
                // type still raises the global count.
                m_iGlobalStepDone += 1;

                if(sts.StrActionType.Equals(STR_NEXT_STEP)) {

                    m_iStepDone += 1;

                    if(!m_dDoneStepTime.HasValue) {
                        m_dDoneStepTime = 0;
                    }

                    if(!m_dDoneActionTime.HasValue) {
                        m_dDoneActionTime = 0;
                    }

                    // A null DStepTime or DActionTime on sts turns the corresponding total into
                    // null through nullable addition.
                    m_dDoneStepTime = m_dDoneStepTime + sts.DStepTime;
                    m_dDoneActionTime = m_dDoneActionTime + sts.DActionTime;

                } else if(sts.StrActionType.Equals(STR_REPEAT)) {

                    m_iRepeat += 1;

                    if(!m_dRepeatStepTime.HasValue) {
                        m_dRepeatStepTime = 0;
                    }

                    if(!m_dRepeatActionTime.HasValue) {
                        m_dRepeatActionTime = 0;
                    }

                    m_dRepeatStepTime = m_dRepeatStepTime + sts.DStepTime;
                    m_dRepeatActionTime = m_dRepeatActionTime + sts.DActionTime;

                } else if(sts.StrActionType.Equals(STR_REJECT)) {

                    m_iReject += 1;

                    if(!m_dRejectStepTime.HasValue) {
                        m_dRejectStepTime = 0;
                    }

                    if(!m_dRejectActionTime.HasValue) {
                        m_dRejectActionTime = 0;
                    }

                    m_dRejectStepTime = m_dRejectStepTime + sts.DStepTime;
                    m_dRejectActionTime = m_dRejectActionTime + sts.DActionTime;

                }
            }
        }
    }
}

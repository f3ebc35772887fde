/*
 * Collects ConditionData items together with the operator that joins them, which is Or unless set
 * otherwise.
 */
using System.Collections.Generic;

namespace Ion.Framework
{
    public class ConditionGroup
    {
        public Operator Operator { get { return m_Operator; } set { m_Operator = value; } }

        public void AddCondition(ConditionData conditionData)
        {
            m_ConditionList.Add(conditionData);
        }

        /// <summary>
        /// Items are yielded one by one rather than returning the list, so callers cannot add
        /// through it; adding to the group while enumerating throws InvalidOperationException.
        /// </summary>
        public IEnumerable<ConditionData> Conditions
        {
            get
            {
                foreach (ConditionData cToTest in m_ConditionList)
                {
                    yield return cToTest;
                }
            }
        }

        private Operator m_Operator = Operator.Or;
        private List<ConditionData> m_ConditionList = new List<ConditionData>();
    }
}

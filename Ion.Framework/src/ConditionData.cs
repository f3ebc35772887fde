/*
 * Pairs a condition object with the result it is expected to give, building that object from an
 * expression or a type string when constructed.
 */
namespace Ion.Framework
{
    public class ConditionData
    {
        /// <summary>
        /// Constructor of the ConditionData Class (identical to a normal Condition)
        /// </summary>
        /// <param name="data">Expression of the condition</param>
        public ConditionData(string name, string data, bool expectedResult)
        {
            m_Name = name;
            m_Data = data;
            m_ExpectedResult = expectedResult;
            // This constructor leaves m_Type at its scripted default and always builds a Condition
            // from the expression.
            m_Condition = new Condition(m_Data);
        }

        public ConditionData(string name, string type, string data, bool expectedResult)
        {
            m_Name = name;
            m_Data = data;
            m_Type = type;
            m_ExpectedResult = expectedResult;
            // The comparison ignores case, so "typed.condition" takes the same branch; a type
            // matching neither constant leaves Condition null.
            if (string.Compare(m_Type, ConditionTypes.TypedCondition, true) == 0)
            {
                // If the created object does not implement ICondition, the as cast gives null
                // rather than throwing.
                m_Condition = Helpers.Reflection.CreateInstance(m_Data) as ICondition;
            }
            else if (string.Compare(m_Type, ConditionTypes.ScriptedCondition, true) == 0)
            {
                m_Condition = new Condition(m_Data);
            }
        }

        public ICondition Condition { get { return m_Condition; } }
        public bool ExpectedResult { get { return m_ExpectedResult; } }

        private string m_Data;
        private string m_Name;
        private string m_Type = ConditionTypes.ScriptedCondition;
        private bool m_ExpectedResult;
        private ICondition m_Condition;
    }
}

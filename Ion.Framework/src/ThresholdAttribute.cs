/*
 * Describes a threshold on one statistic, named by category and statistic name, together with a
 * topic. Each constructor picks one kind of threshold (int range, long range, string filter or
 * bool value) and sets the matching Is...Threshold flag, so exactly one flag is true. The
 * overloads that take board types also fill BoardTypes, and the others leave it empty.
 */
using System;
using System.Collections.Generic;

namespace Ion.Framework
{
    public class ThresholdAttribute : Attribute
    {
        string m_StatisticCategory;
        string m_StatisticName;
        /// <summary>
        /// Bounds not set by the chosen constructor stay at their type's widest values, so a bool
        /// or string threshold still reports IntMinValue as int.MinValue.
        /// </summary>
        int m_IntMinValue = int.MinValue;
        int m_IntMaxValue = int.MaxValue;
        long m_LongMinValue = long.MinValue;
        long m_LongMaxValue = long.MaxValue;
        /// <summary>
        /// Null unless a string-filter constructor set it.
        /// </summary>
        string m_StringValue;
        /// <summary>
        /// False unless a bool constructor set it, so BoolValue alone can't tell a bool threshold
        /// for false from no bool threshold; check IsBoolThreshold.
        /// </summary>
        bool m_BoolValue;
        string m_Topic;
        bool m_IsLong;
        bool m_IsInt;
        bool m_IsBool;
        bool m_IsString;
        /// <summary>
        /// Created here so BoardTypes is never null; the overloads without board types leave it
        /// empty.
        /// </summary>
        List<BoardInfoBoardType> m_BoardTypes = new List<BoardInfoBoardType>();

        /// <summary>
        /// Overload choice follows the argument types: literals like (0, 100) pick this int form,
        /// while (0L, 100L) or long variables pick the long form, which changes which flag and
        /// fields are set.
        /// </summary>
        public ThresholdAttribute(string statisticCategory, string statisticName, string topic, int min, int max)
        {
            m_StatisticCategory = statisticCategory;
            m_StatisticName = statisticName;
            m_IntMinValue = min;
            m_IntMaxValue = max;
            m_Topic = topic;
            m_IsInt = true;
        }

        public ThresholdAttribute(string statisticCategory, string statisticName, string topic, long min, long max)
        {
            m_StatisticCategory = statisticCategory;
            m_StatisticName = statisticName;
            m_LongMinValue = min;
            m_LongMaxValue = max;
            m_Topic = topic;
            m_IsLong = true;
        }

        /// <summary>
        /// A string fourth argument picks this filter form; true or false picks the bool form
        /// below.
        /// </summary>
        public ThresholdAttribute(string statisticCategory, string statisticName, string topic, string filter)
        {
            m_StatisticCategory = statisticCategory;
            m_StatisticName = statisticName;
            m_StringValue = filter;
            m_Topic = topic;
            m_IsString = true;
        }

        public ThresholdAttribute(string statisticCategory, string statisticName, string topic, bool value)
        {
            m_StatisticCategory = statisticCategory;
            m_StatisticName = statisticName;
            m_BoolValue = value;
            m_Topic = topic;
            m_IsBool = true;
        }

        public ThresholdAttribute(string statisticCategory, string statisticName, string topic, int min, int max, BoardInfoBoardType[] boardTypes)
        {
            m_StatisticCategory = statisticCategory;
            m_StatisticName = statisticName;
            m_IntMinValue = min;
            m_IntMaxValue = max;
            m_Topic = topic;
            m_IsInt = true;
            // A null boardTypes array makes AddRange throw ArgumentNullException; duplicates are
            // kept as given.
            m_BoardTypes.AddRange(boardTypes);
        }

        public ThresholdAttribute(string statisticCategory, string statisticName, string topic, long min, long max, BoardInfoBoardType[] boardTypes)
        {
            m_StatisticCategory = statisticCategory;
            m_StatisticName = statisticName;
            m_LongMinValue = min;
            m_LongMaxValue = max;
            m_Topic = topic;
            m_IsLong = true;
            m_BoardTypes.AddRange(boardTypes);
        }

        public ThresholdAttribute(string statisticCategory, string statisticName, string topic, string filter, BoardInfoBoardType[] boardTypes)
        {
            m_StatisticCategory = statisticCategory;
            m_StatisticName = statisticName;
            m_StringValue = filter;
            m_Topic = topic;
            m_IsString = true;
            m_BoardTypes.AddRange(boardTypes);
        }

        public ThresholdAttribute(string statisticCategory, string statisticName, string topic, bool value, BoardInfoBoardType[] boardTypes)
        {
            m_StatisticCategory = statisticCategory;
            m_StatisticName = statisticName;
            m_BoolValue = value;
            m_Topic = topic;
            m_IsBool = true;
            m_BoardTypes.AddRange(boardTypes);
        }

        /// <summary>
        /// Returns the internal list itself, so a caller that adds to it changes this attribute's
        /// board types.
        /// </summary>
        public List<BoardInfoBoardType> BoardTypes
        {
            get { return m_BoardTypes; }
        }

        public string StatisticCategory
        {
            get { return m_StatisticCategory; }
        }

        public string StatisticName
        {
            get { return m_StatisticName; }
        }

        public int IntMinValue
        {
            get { return m_IntMinValue; }
        }

        public int IntMaxValue
        {
            get { return m_IntMaxValue; }
        }

        public long LongMinValue
        {
            get { return m_LongMinValue; }
        }

        public long LongMaxValue
        {
            get { return m_LongMaxValue; }
        }

        public string StringValue
        {
            get { return m_StringValue; }
        }

        public bool BoolValue
        {
            get { return m_BoolValue; }
        }

        public bool IsIntThreshold
        {
            get { return m_IsInt;}
        }

        /// <summary>
        /// Reflects m_IsLong. Only the long range overloads set it.
        /// </summary>
        public bool IsLongThreshold
        {
            get { return m_IsLong; }
        }

        public bool IsStringThreshold
        {
            get { return m_IsString; }
        }

        public bool IsBoolThreshold
        {
            get { return m_IsBool; }
        }

        public string Topic
        {
            get { return m_Topic; }
        }
    }
}

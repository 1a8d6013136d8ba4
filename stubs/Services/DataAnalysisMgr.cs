// Stand-in for the analytics SDK: one printed line per event.
using System;

namespace Ixberex
{
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void Init()
        {
            Console.WriteLine("[analytics] init");
        }

        /// <summary>Prints `[analytics] EVENT LABEL` (the label left out when null).</summary>
        public void CustomEvent(string eventName, string label = null)
        {
            Console.WriteLine(label == null ? "[analytics] " + eventName : "[analytics] " + eventName + " " + label);
        }

        /// <summary>
        /// The SDK stamps the event with the day; the stand-in prints it as CustomEvent does, so runs compare line by line.
        /// </summary>
        public void CustomEventWithDate(string eventName, string label, bool withDate)
        {
            CustomEvent(eventName, label);
        }
    }
}

/*
 * Keeps one static dictionary, shared by all callers, that maps action names to return values,
 * plus one overall ActionResultType stored under a reserved key. Callers record values with
 * CreateActionReturnValue or CreateActionResult, read them back with GetActionReturnValue or
 * GetActionResult, and remove them with ResetActionReturnValue or Reset. Entries created with the
 * workflow flag set can be collected together through GetWorkFlowActionResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static class  ActionResultHelper
    {
        private const string ActionResult_KeyName = "__ActionResult___";

        /// <summary>
        /// Each value is paired with a flag that marks it as a workflow result; the overall result
        /// is stored with the flag false, so it never shows up among workflow results.
        /// </summary>
        private static Dictionary<string, Tuple<object, bool>> _actionResultContainer = new Dictionary<string, Tuple<object, bool>>();
        public static void CreateActionResult(ActionResultType actionResult)
        {
            AddAction(ActionResult_KeyName, new Tuple<object, bool>(actionResult, false));
        }

        /// <summary>
        /// Inserts or overwrites, so a second value for the same key replaces the first.
        /// </summary>
        private static void AddAction(string key, Tuple<object, bool> actionResult)
        {
            if (_actionResultContainer.ContainsKey(key))
                _actionResultContainer[key] = actionResult;
            else
                _actionResultContainer.Add(key, actionResult);

        }

        public static void CreateActionReturnValue(string actionName, object returnValue, bool workflowResult = false)
        {
            var eachActionResult = new Tuple<object, bool>(returnValue, workflowResult);
            AddAction(actionName, eachActionResult);
        }

        /// <summary>
        /// Returns null both for an unknown name and for a stored null value.
        /// </summary>
        public static object GetActionReturnValue(string actionName)
        {
            if (_actionResultContainer.ContainsKey(actionName))
            {
                var eachActionResult = _actionResultContainer[actionName];
                return eachActionResult.Item1;
            }
            else
                return null;
        }


        /// <summary>
        /// Builds a new list of key/value pairs from only the flagged entries.
        /// </summary>
        public static List<KeyValuePair<string, object>> GetWorkFlowActionResult()
        {
            var result = _actionResultContainer
                 .Where(f => f.Value.Item2)
                 .Select(i => new KeyValuePair<string, object>(i.Key, i.Value.Item1))
                 .ToList();

            return result;
        }

        public static void ResetActionReturnValue(string actionName)
        {
            _actionResultContainer.Remove(actionName);
        }

        /// <summary>
        /// Falls back to UnDefineState when no overall result is stored, for example after Reset.
        /// </summary>
        public static ActionResultType GetActionResult()
        {
            ActionResultType result = ActionResultType.UnDefineState;
            if (_actionResultContainer.ContainsKey(ActionResult_KeyName))
            {
                var eachActionResult = _actionResultContainer[ActionResult_KeyName];
                return (ActionResultType)eachActionResult.Item1;
            }
            else
                return result;
        }

        public static void Reset()
        {
            _actionResultContainer.Remove(ActionResult_KeyName);
        }

    }
}

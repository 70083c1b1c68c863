/*
 * Snapshots and restores the variables of an IVariableContainer. Backup pairs every name from
 * GetVariableList with its VariableData as a VariableInfo. It passes the array through
 * ObjectSerializer.Copy and wraps the result in a named RestorePoint. One Restore overload builds
 * a fresh VariableContainer from a point. The other writes the point's values back into an
 * existing container, but only after checking that every saved name still exists there.
 */
using System.Collections.Generic;

namespace MelroVan
{
    internal static class BackupManagerUtil
    {
        public static RestorePoint Backup(IVariableContainer current, string name)
        {
            string[] list = current.GetVariableList();
            List<VariableInfo> list2 = new List<VariableInfo>();
            foreach (string str in list)
            {
                // VariableInfo's constructor throws ArgumentNullException when the data's Type is
                // null, which aborts the whole backup.
                VariableInfo info = new VariableInfo(str, current.GetVariableData(str));
                list2.Add(info);
            }
            VariableInfo[] vars = list2.ToArray();
            vars = (VariableInfo[])ObjectSerializer.Copy(vars);
            return new RestorePoint(name, vars);
        }

        public static IVariableContainer Restore(RestorePoint point)
        {
            IVariableContainer container = new VariableContainer();
            foreach (VariableInfo info in point.Variables)
            {
                container.RegisterVariable(info.Name, new VariableData(info.Value, info.Type));
            }
            return container;
        }

        public static void Restore(IVariableContainer current, RestorePoint point)
        {
            // All names are checked before any value is written, so a missing name throws while
            // current is still unchanged. Variables in current that the point lacks are left as
            // they are.
            checkConsistancy(current, point.Variables);
            foreach (VariableInfo info in point.Variables)
            {
                (current as IVariableInternalExtension).SetVariableValue(info.Name, null, info.Value);
            }
        }

        private static void checkConsistancy(IVariableContainer current, VariableInfo[] vis)
        {
            foreach (VariableInfo info in vis)
            {
                if (!current.Exists(info.Name))
                    throw new MelroVanException("Restore point inconsistant!");
            }
        }
    }
}

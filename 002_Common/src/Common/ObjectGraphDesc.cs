/*
 * Holds two serializable lists of path strings: the full graph paths and the first-level paths.
 * Callers fill them through the Add methods and read the live lists through the getters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common
{
    [DataContract]
    public class ObjectGraphDesc
    {
        /// <summary>
        /// The private fields carry DataMember, so these fields are what DataContractSerializer
        /// writes and reads.
        /// </summary>
        [DataMember]
        IList<string> graphPaths;

        [DataMember]
        IList<string> firstLevelPath;

        public ObjectGraphDesc()
        {
            graphPaths = new List<string>();
            firstLevelPath = new List<string>();
        }

        public IList<string> GraphPaths
        {
            get
            {
                return graphPaths;
            }
        }

        public IList<string> FirstLevelPath
        {
            get
            {
                return firstLevelPath;
            }
        }

        public void AddPath(string path)
        {
            GraphPaths.Add(path);
        }

        public void RemovePath(string path)
        {
            // Removes only the first equal entry, if any.
            GraphPaths.Remove(path);
        }

        public void AddFirstLevelPath(string path)
        {
            FirstLevelPath.Add(path);
        }

    }
}

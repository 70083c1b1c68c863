/*
 * Loads a model catalogue from Repository.xml in the application base directory when the singleton
 * Instance is created, then answers lookups between DTO names, model names, CLR types and keys.
 * Each ClassDescriptor row becomes a ModelDefinition holding the Relation rows whose Source equals
 * its model name, and it is stored under the short name of its DTO type. Every lookup scans that
 * dictionary by DTO-name key or by model name and returns null when nothing matches. QueryBuilder
 * chains these lookups to turn DTO names into join keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Common
{
    public class ModelDefinition : IDisposable
    {
        public string ModelName { get; set; }
        public Type ModelType { get; set; }
        public Type DTOType { get; set; }
        public string PrimaryKey { get; set; }

        /// <summary>
        /// Relations that have this model as Source, filled by LoadRepository; Dispose sets this
        /// field to null.
        /// </summary>
        public IList<RelationDefinition> Relations;

        public ModelDefinition()
        {
            this.Relations = new List<RelationDefinition>();
        }

        /// <summary>
        /// Clears the relation list and both type references; the name and key strings are kept.
        /// </summary>
        public void Dispose()
        {
            this.Relations = null;
            this.ModelType = null;
            this.DTOType = null;
        }
    }

    public class RelationDefinition
    {
        public string Source { get; set; }
        public string Target { get; set; }
        public string SourceKey { get; set; }
        public string TargetKey { get; set; }
    }

    public class ModelRepository
    {
        private DataSet repositoryDS = new DataSet();
        private Dictionary<string, ModelDefinition> entityDictionary =
            new Dictionary<string, ModelDefinition>();

        /// <summary>
        /// Built when the class is first used, so the XML load happens at that point and only once.
        /// </summary>
        public static ModelRepository Instance = new ModelRepository();

        private ModelRepository()
        {
            LoadRepository();
        }

        private void LoadRepository()
        {

            string filePath = AppDomain.CurrentDomain.BaseDirectory + "\\Repository.xml";
            repositoryDS.ReadXml(filePath);

            foreach (DataRow cdr in repositoryDS.Tables["ClassDescriptor"].Rows)
            {
                try
                {
                    // Type.GetType returns null for a name it cannot resolve, so an unknown
                    // ModelType or DTOType does not throw here.
                    var def = new ModelDefinition
                    {
                        ModelName = cdr["ModelName"].ToString(),
                        ModelType = Type.GetType(cdr["ModelType"].ToString()),
                        DTOType = Type.GetType(cdr["DTOType"].ToString()),
                        PrimaryKey = cdr["PrimaryKey"].ToString()
                    };
                    var dr = repositoryDS.Tables["Relation"].AsEnumerable()
                     .Where(r => r.Field<string>("Source").Equals(def.ModelName))
                         .ToList();
                    foreach (DataRow r in dr)
                    {
                        def.Relations.Add(new RelationDefinition
                        {
                            Source = r["Source"].ToString(),
                            SourceKey = r["SourceKey"].ToString(),
                            Target = r["Target"].ToString(),
                            TargetKey = r["TargetKey"].ToString()
                        });
                    }
                    // Only rows with a resolved DTO type are registered, keyed by its short name.
                    // A second row with the same short name makes Add throw, the catch drops that
                    // row, and the first row wins.
                    if (def.DTOType != null)
                        entityDictionary.Add(def.DTOType.Name, def);
                }
                catch (Exception)
                {
                    // Any exception while building a row skips that row alone, and loading goes on
                    // with the next ClassDescriptor.
                    ;
                }

            }
        }

        public string GetEntityModelName(string entityDtoName)
        {
            return entityDictionary.Where(p => p.Key == entityDtoName).Select(p => p.Value.ModelName).FirstOrDefault();
        }

        /// <summary>
        /// Reverse of GetEntityModelName: returns the DTO name of the first entry with this model
        /// name.
        /// </summary>
        public string GetObjectName(string entityName)
        {
            return entityDictionary.Where(p => p.Value.ModelName == entityName).Select(p => p.Key).FirstOrDefault();
        }

        internal Type GetEntityModelByEntityName(string modelName)
        {
            return entityDictionary.Where(p => p.Value.ModelName == modelName).Select(p => p.Value.ModelType).FirstOrDefault();
        }

        internal Type GetEntityModelByDTOName(string dtoName)
        {
            return entityDictionary.Where(p => p.Key == dtoName).Select(p => p.Value.ModelType).FirstOrDefault();
        }

        internal Type GetObjectTypelByDTOName(string dtoName)
        {
            return entityDictionary.Where(p => p.Key == dtoName).Select(p => p.Value.DTOType).FirstOrDefault();
        }

        /// <summary>
        /// Both arguments are DTO names. For example, source OrderDto and target CustomerDto map to
        /// models Order and Customer, and the result is the TargetKey of the first relation in the
        /// Customer definition whose Target is Order.
        /// </summary>
        internal string getFKIdKey(string source, string target)
        {
            var sourceModelName = GetEntityModelName(source);
            var targetModelName = GetEntityModelName(target);
            var relationDefination = entityDictionary.Values.Where(p => p.ModelName == targetModelName && p.Relations.Where(itm1 => itm1.Target == sourceModelName).Count() > 0)
                                                              .FirstOrDefault();
            return relationDefination.Relations.Where(itm => itm.Target == sourceModelName).FirstOrDefault().TargetKey;

        }

        /// <summary>
        /// Maps a DTO name to its model name and returns that model's PrimaryKey, or null when
        /// either step finds nothing.
        /// </summary>
        internal string getPrimaryKey(string entityName)
        {
            var sourceModelName = GetEntityModelName(entityName);
            return entityDictionary.Where(p => p.Value.ModelName == sourceModelName).Select(p => p.Value.PrimaryKey).FirstOrDefault();
        }
    }
}

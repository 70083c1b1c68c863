/*
 * Reads rows through the Entity Framework EntityClient provider and copies them into a result
 * object of type S, one list property per entity kind. GetEntity first builds an Entity SQL select
 * whose columns come from getColumns, which uses the graph description to choose scalar columns
 * and requested child collections. Every row and nested child row becomes a model instance, and
 * SetValue fills each one by reflection. The instances are then grouped by type and projected into
 * the matching "Lst" properties of the result. Each entry in the graph paths is then run as a
 * further query on the same open connection, and its rows are appended in the same way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.EntityClient;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using EnterpriseFramework.Entity.Projection;

namespace Common
{
    public class ServiceFinderFactoryImpl : IServiceFinderFactory
    {
        /// <summary>
        /// The constructor is private, so the static Instance is the only object of this class.
        /// </summary>
        private ServiceFinderFactoryImpl() { }
        public static ServiceFinderFactoryImpl Instance = new ServiceFinderFactoryImpl();

        /// <summary>
        /// Sets a property by name through reflection. A value is skipped when the property does
        /// not exist or the value is DBNull. Any exception thrown while setting it is caught and
        /// dropped, so a value that cannot be converted leaves the property at its current value.
        /// </summary>
        private void SetValue(object obj, string propName, object value)
        {
            try
            {
                var prop = obj.GetType().GetProperty(propName);
                if (prop != null && value != DBNull.Value)
                    prop.SetValue(obj, value, null);
            }
            catch (Exception e)
            {
                string x = e.Message;
            }
        }

        /// <summary>
        /// Maps a table prefix to a connection and container name, ignoring case: "trs" gives
        /// "trsEntity", "ACC" or "GNR" give "Entity", and any other prefix gives an empty string.
        /// </summary>
        private string getModelName(string prefix)
        {
            string modelName = "";
            switch (prefix.ToUpper())
            {
                case "TRS":
                    modelName = "trsEntity";
                    break;
                case "ACC":
                case "GNR":
                    modelName = "Entity";
                    break;
            }
            return modelName;
        }

        /// <summary>
        /// The prefix is the text before the first underscore of S's type name, so S named
        /// "TRS_Order" selects "trsEntity". A name with no underscore is used whole.
        /// </summary>
        public S GetEntity<T, S>(string condition, ObjectGraphDesc g)
        {
            string entityName = typeof(S).Name.Split('_')[0];
            return GetEntity<T, S>(condition, g, getModelName(entityName));
        }

        /// <summary>
        /// S needs a public parameterless constructor. T must have a property marked with
        /// EntityKeyAttribute, otherwise FirstOrDefault returns null and reading Name throws.
        /// </summary>
        public S GetEntity<T, S>(string condition, ObjectGraphDesc g, string modelName)
        {
            #region fill

            S result = Activator.CreateInstance<S>();
            // This single connection serves the main query and every path query, and it is closed
            // only at the end of the method.
            EntityConnection ec = new EntityConnection("name =" + modelName);

            ec.Open();
            var type = typeof(T);
            string entityName = type.Name;
            string entityKeyProperty = type.GetProperties().Where(p => p.GetCustomAttributes(typeof(EnterpriseFramework.Entity.Projection.EntityKeyAttribute), true).Length > 0).FirstOrDefault().Name;
            // Replaces the CLR type name with the entity set name that the Entity SQL text and the
            // model lookups use.
            entityName = ModelRepository.Instance.GetEntityModelName(entityName);
            string strWhereClause = "";
            if (!string.IsNullOrWhiteSpace(condition))
            {
                // Callers write conditions against "it.", and here it becomes the query alias, so
                // "it.Id = 5" turns into "aa.Id = 5". The rewritten condition is also used later
                // by the path queries.
                condition = Regex.Replace(condition, @"\bit\.", "aa.");
                strWhereClause = " Where ";
                strWhereClause += condition;
            }
            string esqlQuery = string.Format("select {3} from {0}.{1} as aa  {2}",
                modelName, entityName, strWhereClause, getColumns("aa", entityName, g));

            EntityCommand cmd = ec.CreateCommand();
            cmd.CommandText = esqlQuery;
            // SequentialAccess requires each row's columns to be read in ascending order. Both
            // field loops below walk the columns by index for that reason, even though they fetch
            // each value by name.
            EntityDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);

            ArrayList lst = new ArrayList();
            while (reader.Read())
            {
                Type objType = ModelRepository.Instance.GetEntityModelByEntityName(entityName);
                var instance = Activator.CreateInstance(objType);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string fieldName = reader.GetName(i);
                    // A navigation collection chosen by getColumns arrives as a nested reader. Its
                    // column name is the child entity name, and that name picks the type for each
                    // child row.
                    if (reader.GetFieldType(i) == typeof(DbDataReader))
                    {
                        var r = reader.GetDataReader(i);
                        Type refObjType = ModelRepository.Instance.GetEntityModelByEntityName(fieldName);
                        while (r.Read())
                        {
                            var refInstance = Activator.CreateInstance(refObjType);
                            for (int j = 0; j < r.FieldCount; j++)
                            {
                                string refFieldName = r.GetName(j);
                                object refValue = r[refFieldName];
                                SetValue(refInstance, refFieldName, refValue);
                            }
                            // Child instances go into the same flat list as the parents, ahead of
                            // their parent. They are separated again only by grouping on runtime
                            // type.
                            lst.Add(refInstance);
                        }
                    }
                    else
                    {
                        object value = reader[fieldName];
                        SetValue(instance, fieldName, value);
                    }
                }
                lst.Add(instance);
            }

            ///////////FirstLevel Expansion
            var firstLevel = lst.ToArray().GroupBy(a1 => a1.GetType())
                   .Select(ag => new { Type = ag.Key, ent = ag }).ToList();
            // Each type group is mapped to a DTO name. Its rows are projected only when S has a
            // property named DTO name plus "Lst" whose value is an IList that is not null, for
            // example "OrderDTO" needs "OrderDTOLst".
            EntityProjector entityProjector = new EntityProjector();
            try
            {
                foreach (var item in firstLevel)
                {
                    try
                    {
                        var dtoName = ModelRepository.Instance.GetObjectName(item.Type.Name);
                        var prop = result.GetType()
                            .GetProperties().Where(itm => itm.Name == dtoName + "Lst").FirstOrDefault();
                        if (prop == null)
                        {
                            continue;
                        }

                        IList dtoList = prop.GetValue(result, null) as IList;
                        if (dtoList == null)
                        {
                            continue;
                        }
                        var firstLevelEnt = item.ent.ToList();
                        foreach (var first in firstLevelEnt)
                        {
                            Type dtoType = ModelRepository.Instance.GetObjectTypelByDTOName(dtoName);
                            var newElementdalElement = Activator.CreateInstance(dtoType);
                            dtoList.Add(entityProjector.FromEntityObject.Copy(first, newElementdalElement));
                        }

                    }
                    catch (Exception ex)
                    {
                        throw;
                    }


                }
            }
            catch (Exception ex)
            {
                throw;
            }
            #endregion


            #region expand path

            // Each graph path runs one extra query whose rows are appended after the first-level
            // ones. A dotted path such as "Order.Line" targets its last segment, and QueryBuilder
            // builds the join.
            foreach (var path in g.GraphPaths)
            {
                string objectName = "";
                string modelNamePath = "";
                lst = new ArrayList();
                if (path.Split('.').Length > 1)
                {
                    string[] ar = path.Split('.');
                    objectName = ar[ar.Length - 1];
                    modelNamePath = ModelRepository.Instance.GetEntityModelName(objectName);
                    esqlQuery = new QueryBuilder().CreateJoinQuery(modelName, path, condition);
                }
                else
                {
                    objectName = path;
                    modelNamePath = ModelRepository.Instance.GetEntityModelName(objectName);
                    esqlQuery = string.Format("select value d from {0}.{1} as d ", modelName, modelNamePath);
                    // As in a joined path, the condition filters the path's first table.
                    if (!string.IsNullOrWhiteSpace(condition))
                        esqlQuery += " where " + Regex.Replace(condition, @"\baa\.", "d.");
                }

                cmd = ec.CreateCommand();
                cmd.CommandText = esqlQuery;
                reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
                while (reader.Read())
                {
                    var instance = Activator.CreateInstance(ModelRepository.Instance.GetEntityModelByEntityName(modelNamePath));
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string fieldName = reader.GetName(i);
                        var value = reader[fieldName];
                        // Null and DBNull columns are skipped, so those properties keep the
                        // defaults from the constructor.
                        if (value == null || value == DBNull.Value)
                        {
                            continue;
                        }
                        SetValue(instance, fieldName, value);
                    }

                    lst.Add(instance);

                }

                // Here the list property comes from the path's last segment plus "Lst", without
                // the DTO-name mapping used for the first level.
                var prop = result.GetType()
                       .GetProperties().Where(itm => itm.Name == objectName + "Lst").FirstOrDefault();
                IList dtoList = prop.GetValue(result, null) as IList;
                if (dtoList == null)
                {
                    continue;
                }

                foreach (var element in lst.ToArray())
                {
                    Type dtoType = ModelRepository.Instance.GetObjectTypelByDTOName(objectName);
                    var newElementdalElement = Activator.CreateInstance(dtoType);
                    dtoList.Add(entityProjector.FromEntityObject.Copy(element, newElementdalElement));
                }
            }
            #endregion
            ec.Close();
            return result;
        }

        /// <summary>
        /// Builds the comma-separated column list for the main select, each column written as
        /// prefix.Property. It skips the framework's EntityKey, EntityState and ChangeTracker
        /// properties. A property whose name plus "DTO" appears in FirstLevelPath is kept only if
        /// it is an EntityCollection, and a collection is kept only if it appears there.
        /// </summary>
        private object getColumns(string prefixName, string masterName, ObjectGraphDesc g)
        {
            Type type = ModelRepository.Instance.GetEntityModelByEntityName(masterName);
            StringBuilder columns = new StringBuilder();
            foreach (PropertyInfo prop in type.GetProperties())
            {
                string propName = prop.Name;
                if (propName == "EntityKey" || propName == "EntityState" || propName == "ChangeTracker")
                {
                    continue;
                }

                if (g.FirstLevelPath.Contains(propName + "DTO") && prop.PropertyType.Name != "EntityCollection`1")
                {
                    continue;
                }

                if (!g.FirstLevelPath.Contains(propName + "DTO") && prop.PropertyType.Name == "EntityCollection`1")
                {
                    continue;
                }

                // This drops a property typed as the master entity itself, or named as the master
                // entity followed by "Reference".
                if (prop.PropertyType.Name == masterName || prop.Name.StartsWith(masterName) && prop.Name.EndsWith("Reference"))
                {
                    continue;// property of self table does not need because it is query
                }


                if (propName.EndsWith("Reference"))
                {
                    continue;// property of self table does not need because it is query
                }
                columns.Append(prefixName);
                columns.Append(".");
                columns.Append(prop.Name);
                columns.Append(",");
            }

            // Drops the trailing comma, so "aa.Id,aa.Name," becomes "aa.Id,aa.Name". If every
            // property was skipped, the builder is empty and Remove receives index -1, which
            // throws ArgumentOutOfRangeException.
            string strCols = columns.ToString().Remove(columns.ToString().Length - 1, 1);
            return strCols;
        }

    }
}

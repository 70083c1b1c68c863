/*
 * Builds query text that follows a dotted path of DTO names through left joins, using
 * ModelRepository to turn each name into a model name and each link into a key pair.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    class QueryBuilder
    {
        /// <summary>
        /// Example: refPath A.B with modelName M gives select value ref1 from M.(model of A) as
        /// ref0 left join M.(model of B) as ref1 on ref1.(key) = ref0.(primary key of A). The last
        /// segment's alias is what gets selected.
        /// </summary>
        public string CreateJoinQuery(string modelName, string refPath, string condition)
        {
            string[] deepModel = refPath.Split('.');
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.Append("select ");
            queryBuilder.Append(" value ref" + (deepModel.Length - 1));
            queryBuilder.Append(" from ");
            queryBuilder.Append(modelName); queryBuilder.Append(".");
            queryBuilder.Append(ModelRepository.Instance.GetEntityModelName(deepModel[0]));
            queryBuilder.Append(" as ref" + 0);
            for (int i = 1; i <= deepModel.Length - 1; i++)
            {
                queryBuilder.Append(" left join ");
                queryBuilder.Append(modelName + ".");
                queryBuilder.Append(ModelRepository.Instance.GetEntityModelName(deepModel[i]));
                queryBuilder.Append(" as ref" + (i));
                queryBuilder.Append(" on ");
                queryBuilder.Append(" ref" + (i));
                queryBuilder.Append(".");
                // The key on ref i is the TargetKey of the relation from model i-1 to model i,
                // found with segment i as the source.
                queryBuilder.Append(getFKIdKey(deepModel[i], deepModel[i - 1]));
                queryBuilder.Append(" = ");
                queryBuilder.Append(" ref" + (i - 1));
                queryBuilder.Append(".");
                queryBuilder.Append(getIdKey(deepModel[i - 1]));
            }
            // The condition is added only when there is at least one join; its aa. prefixes become
            // ref0.
            if (deepModel.Length > 1 && !string.IsNullOrWhiteSpace(condition))
            {
                queryBuilder.Append(" where ");
                condition = Regex.Replace(condition, @"\baa\.", "ref0.");
                queryBuilder.Append(condition);
            }
            return queryBuilder.ToString();
        }

        private string getFKIdKey(string source, string target)
        {
            return ModelRepository.Instance.getFKIdKey(source, target);
        }

        private string getIdKey(string entityName)
        {
            return ModelRepository.Instance.getPrimaryKey(entityName);
        }
    }
}

/*
 * Builds a WHERE-style condition string from the text-template rules in a set of permission
 * results. Execute collects the Rule text of each result whose RuleType is TextTemplate. It
 * interprets each text through TextTemplateReader, with this object as the variable handler, and
 * joins the conditions. During interpretation the reader can ask GetVariableValue for variables,
 * and only $login is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.TextTemplate;

namespace EnterpriseFramework.Security.PermissionControl
{
	public class TextTemplateEngineGateway : ICotextBasedVariableHandler
	{
		#region Attributes
		ILoginCredential _login;
		#endregion //Attributes
	 
		#region Constructor
		public TextTemplateEngineGateway(ILoginCredential login)
		{
			_login = login;
		}

		#endregion

		public string Execute(PermissionResult[] list)
		{
			var templates = extractTemplates(list);
			var condition = createWhereFilter(templates);
			return condition;
		}

		/// <summary>
		/// Each condition is wrapped in parentheses and joined with " AND ", so two templates give
		/// "(c1) AND (c2)". No templates give "1=1", which holds for every row.
		/// </summary>
		private string createWhereFilter(string[] templates)
		{
			var whereFilter = new StringBuilder();
			if (templates.Length != 0)
			{
				for (var i = 0; i < templates.Length; i++)
				{
					var template = templates[i];
					var templateReader = new TextTemplateReader(template);
					var interpretedCondition = templateReader.Interpret(this);
					if (interpretedCondition == null)
						throw new Exception("Interpreted condition can not be null");
					whereFilter.AppendFormat("({0})",interpretedCondition);
					if (i < templates.Length - 1)
						whereFilter.Append(" AND ");		
				}
			}
			else
				whereFilter.Append("1=1");

			return whereFilter.ToString();
		}

		private string[] extractTemplates(PermissionResult[] list)
		{
			var result = new List<string>();
			foreach (var item in list)
			{
				if (item.RuleType == Common.Data.RuleType.TextTemplate)
				{
                    if (item.Rule == null)
						throw new Exception("Permission with type TextTemplate value can not have a null Rule value.");
					result.Add(item.Rule);
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// $login resolves to the ID of the login's user cast to Actor; any other name throws, and
		/// args is not read.
		/// </summary>
		public string GetVariableValue(string variableName, System.Collections.IDictionary args)
		{
			if (variableName == "$login")
				return ((Actor)_login.User).ID.ToString();
			else
				throw new Exception("Invlid variable in XmlCondition: " + variableName);
		}
	}
}

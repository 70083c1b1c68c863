namespace EnterpriseFramework.Security.TextTemplate
{
    // Provides a method to get variable value based on given variant context.
    // Although the class is called ContextBased, arguments are accepted as using
    // of them may be essential when context is simple.
    public interface ICotextBasedVariableHandler{
        // Get the value of variable based on the variable name and variant context.
        string GetVariableValue(string variableName, System.Collections.IDictionary args);
    }

}

using System;
using UnityEngine;
namespace Pelnelin.ZenreLin.Editor;

/// <summary>
/// Builds C# source text by appending to code; indentNumber is the current tab depth applied by
/// WriteLine.
/// </summary>
public class ClassGenerator
{
    public string code = "";
    public int    indentNumber = 0;

    public void Use(string libName) {
        this.code += "using " + libName + ";\n";
    }

    public void UseUnityEngine() {
        this.code += "using UnityEngine;\n";
    }

    public void DefineConstString(string variableName, string variableValue) {
        this.code += "private const string " + variableName + " = \"" + variableValue + "\";\n";
    }

    public void WriteLine(string line) {
        string indent = "";
        for (int i = 0; i < this.indentNumber; i++)
            indent += "\t";

        // The line is written as given: a statement brings its own semicolon, a header or brace none.
        this.code += indent + line + "\n";
    }

    public void WriteLine() {
        for (int i = 0; i < this.indentNumber; i++)
            this.code += "\t";

        this.code += ";\n";
    }

    public void OpenCurlyBrackets() {
        this.WriteLine("{");
        this.indentNumber++;
    }

    public void CloseCurlyBrackets() {
        // Depth is lowered before writing so the closing brace lines up with its opening brace.
        this.indentNumber--;
        this.WriteLine("}");
    }

    public string CloseClass() {
        // A nonzero depth means OpenCurlyBrackets and CloseCurlyBrackets calls did not pair up.
        if (this.indentNumber != 0) {
            throw new ApplicationException("Indent number is not zero.");
        }
        else {
            this.WriteLine();
        }

        return this.code;
    }
}

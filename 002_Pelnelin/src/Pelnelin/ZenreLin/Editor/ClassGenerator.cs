using System;
using UnityEngine;
namespace Pelnelin.ZenreLin.Editor;

/// <summary>
/// Builds C# source text by appending to code; intendNumber is the current tab depth applied by
/// WriteLine.
/// </summary>
public class ClassGenerator
{
    public string code = "";
    public int    intendNumber = 0;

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
        string till = "";
        for (int i = 0; i < this.intendNumber; i++)
            till += "\t";

        // The line is written as given: a statement brings its own semicolon, a header or brace none.
        this.code += till + line + "\n";
    }

    public void WriteLine() {
        for (int i = 0; i < this.intendNumber; i++)
            this.code += "\t";

        this.code += ";\n";
    }

    public void OpenCurlyBrackets() {
        this.WriteLine("{");
        this.intendNumber++;
    }

    public void CloseCurlyBrackets() {
        // Depth is lowered before writing so the closing brace lines up with its opening brace.
        this.intendNumber--;
        this.WriteLine("}");
    }

    public string CloseClass() {
        // A nonzero depth means OpenCurlyBrackets and CloseCurlyBrackets calls did not pair up.
        if (this.intendNumber != 0) {
            throw new ApplicationException("Intend number is not zero.");
        }
        else {
            this.WriteLine();
        }

        return this.code;
    }
}

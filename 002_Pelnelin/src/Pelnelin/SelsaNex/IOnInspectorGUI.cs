namespace Pelnelin.SelsaNex
{
    /// <summary>
    /// Editor hook for a SerializedComponent; implementers supply immediate-mode GUI.
    /// </summary>
    public interface IOnInspectorGUI
    {
        /// <summary>
        /// put any ImGui code inside the function and it will be displayed in SerializedComponent editor.
        /// </summary>
        void OnInspectorGUI();
    }
}

namespace SmartEditors {
    /// <summary>
    /// Whether an inspector shows the default fields of a class marked with DefaultInspector.
    /// </summary>
    public enum DefaultInspectorDisplay {
        AlwaysShow,
        AlwaysHide
    }
}

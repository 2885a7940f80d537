namespace Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Метаатрибут задающий ключ локализации заголовка (Caption) устройства в дереве
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class AtCaptionLocalizationKeyAttribute : Attribute
{
    /// <summary>
    /// The key is stored as given, without any check, and is used to look up the device caption in
    /// the tree.
    /// </summary>
    public AtCaptionLocalizationKeyAttribute(string key)
    {
        Value = key;
    }
    public string Value { get; }
}

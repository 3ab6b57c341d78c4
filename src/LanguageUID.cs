/// <summary>
/// Identifies supported languages; ENGLISH takes value 0 and KOREAN value 1.
/// </summary>
public enum LanguageUID {ENGLISH, KOREAN}

using System;

[Serializable]
public class SettingsValues
{
    /// <summary>
    /// Index into the ordering returned by the text manager's language id mapping.
    /// </summary>
    public int languageId;
    public float musicVolume;
    public float voiceVolume;
    /// <summary>
    /// Index into SettingsManager.allAvailableResolutions, which is only valid on the machine that
    /// saved it.
    /// </summary>
    public int resolutionId;
    public int display;
    public int quality;
    public int help;

    public SettingsValues()
    {
    }
}

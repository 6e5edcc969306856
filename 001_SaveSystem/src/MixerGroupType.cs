/// <summary>
/// Names of the audio mixer groups; SoundManager looks each group up by the enum name.
/// </summary>
public enum MixerGroupType
{
    Master,
    Music,
    Ambiance,
    SFX,
    Voice
}

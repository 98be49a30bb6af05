// The game's sounds, each a set of clips in SoundsDB.
public enum SoundType
{
    GenericButton,
    Reset,
    AdvanceToNextEra,
    FortuneWheelSpin
}

/*
 * The instruments of the toolbar; None is first, so a step that needs no instrument leaves it unset.
 */
public enum Instrument
{
    None,
    Scissors,
    Tweezers,
    Stapler,
    Lighter,
    Ointment,
}

/*
 * A game controller that has a bones tray, so bones and tubes can reach it.
 */
public interface IBonesPodnos
{
    BonesPodnosController BonesPodnosController { get; }
}

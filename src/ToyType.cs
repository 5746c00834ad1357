/*
 * The nine toy patients; the value indexes ReceptionSceneController.Infos and the last-three list.
 */
public enum ToyType
{
    Giraffe,
    Elephant,
    Bear,
    Dolle,
    Dragon,
    Duck,
    Gnome,
    RobotMan,
    RobotWoman,
}

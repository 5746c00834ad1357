/*
 * What a menu C_Button does when clicked.
 */
public enum MenuButton
{
    rate,
    site,
    exit,
}

/*
 * A patient's card values, made at random by the reception.
 */
public class Info
{
    public string Id;
    public string Age;
}

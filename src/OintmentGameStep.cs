/*
 * Hides every ointment of every handler when the step begins and adds nothing at its end.
 */
using System;

[Serializable]
public class OintmentGameStep : GameStep
{
    protected override void OnStepFinished()
    {
        base.OnStepFinished();
    }

    protected override void OnStepBegin()
    {
        // Each entry in Handlers is cast to HandlerOintment as it is iterated.
        foreach (HandlerOintment handler in Handlers)
        {
            foreach (var ointment in handler.Ointments)
            {
                ointment.SetActive(false);
            }
        }
    }

    protected override void OnStepEnd()
    {
        
    }

}

namespace trivia
{
    /// <summary>
    /// Where a screen stands in its life: fading in, shown, fading out or not drawn.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}

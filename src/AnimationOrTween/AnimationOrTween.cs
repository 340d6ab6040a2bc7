namespace AnimationOrTween
{
    /// <summary>
    /// Values are signed so Reverse and Forward are opposite in sign, with Toggle at zero.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Reverse.
        /// </summary>
        Reverse = -1,
        /// <summary>
        /// Toggle.
        /// </summary>
        Toggle = 0,
        /// <summary>
        /// Forward.
        /// </summary>
        Forward = 1,
    };

    public enum EnableCondition
    {
        /// <summary>
        /// Do nothing.
        /// </summary>
        DoNothing = 0,
        /// <summary>
        /// Enable game object(s) at the start of the tween.
        /// </summary>
        EnableThenPlay = 1,
    };

    /// <summary>
    /// DisableAfterReverse and DisableAfterForward share the signs of Direction.Reverse and
    /// Direction.Forward, letting a condition match a play direction by value.
    /// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// Do not disable the object.
        /// </summary>
        DoNotDisable = 0,
        /// <summary>
        /// Disable after playing in an inverse direction.
        /// </summary>
        DisableAfterReverse = -1,
        /// <summary>
        /// Disable after playing in a forward direction.
        /// </summary>
        DisableAfterForward = 1,
    };
};

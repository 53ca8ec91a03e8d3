namespace OBTAVEL
{
    /// <summary> Service message box, hidden once pre-transition loading ends. </summary>
    public static class ServiceMessage
    {
        /// <summary> Nothing in the game shows a service message yet, so there is nothing to hide. </summary>
        public static void Hide()
        {
        }
    }
}

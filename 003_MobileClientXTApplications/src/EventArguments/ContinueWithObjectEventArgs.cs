/*
 * Carries an arbitrary object along with the inherited process name and success flag, for handlers
 * that need a result value.
 */
namespace MobileClientXT.Applications.EventArguments
{
    public class ContinueWithObjectEventArgs : ProcessEventArgs
    {
        private readonly object value;

        public ContinueWithObjectEventArgs(object value)
        {
            this.value = value;
        }

        public object Value
        {
            get
            {
                return this.value;
            }
        }
    }
}

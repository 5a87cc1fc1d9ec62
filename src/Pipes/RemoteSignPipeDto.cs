/*
 * Carries a single RemoteSignPipeCommand through a plain get/set property and holds no other data.
 */
namespace lanviNix.Pipes
{
    public class RemoteSignPipeDto
    {
        private RemoteSignPipeCommand _Command;

        public RemoteSignPipeDto()
        {
        }

        public RemoteSignPipeCommand Command
        {
            get
            {
                return _Command;
            }

            set
            {
                _Command = value;
            }
        }
    }
}

/*
 * Lets the main page refresh any panorama item implementing Update.
 */
namespace LockNote.Interfaces
{
    public interface IPanoramaControl
    {
        void Update();
    }
}

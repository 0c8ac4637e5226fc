/*
 * Hands out increasing IDs from 1, one per call.
 */
namespace Evlefen
{
    public static class NotificationID
    {
        static int Id = 1;

        public static int GetID()
        {
            return Id++;
        }
    }
}

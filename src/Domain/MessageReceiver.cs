/*
 * Domain form of a receiver, holding only the user id.
 */
namespace IxvoLio.Abp.Message;

public class MessageReceiver
{
    public Guid UserId { get; set; }
}

/*
 * Contract for sending a message to receivers; the implementation shown returns the stored
 * message's id.
 */
namespace IxvoLio.Abp.Message;

public interface IMessageSender
{
    Task<Guid> SendAsync(MessageInfo message, List<MessageReceiver> receivers);
}

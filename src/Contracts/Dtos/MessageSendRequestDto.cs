/*
 * Send request: the message data and the users who receive it.
 */
namespace IxvoLio.Abp.Message.Dtos;

public class MessageSendRequestDto
{
    public IDictionary<string, object> Data { get; set; }
    public List<MessageReceiverDto> Receivers { get; set; }
}

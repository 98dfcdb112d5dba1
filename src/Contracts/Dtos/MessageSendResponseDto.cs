/*
 * Result of a send: the id of the stored message.
 */
namespace IxvoLio.Abp.Message.Dtos;

public class MessageSendResponseDto
{
    public Guid MessageId { get; set; }
}

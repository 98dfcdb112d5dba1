/*
 * One receiver of a send request, identified only by user id.
 */
namespace IxvoLio.Abp.Message.Dtos;

public class MessageReceiverDto
{
    public Guid UserId { get; set; }
}

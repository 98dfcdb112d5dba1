/*
 * Output form linking one stored message to one receiving user.
 */
using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Message.Dtos;

public class UserMessageDto : EntityDto<Guid>
{
    public Guid MessageId { get; set; }
    public Guid UserId { get; set; }
}

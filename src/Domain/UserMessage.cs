/*
 * Entity linking one stored message to one receiving user; it is a plain entity, not an aggregate
 * root.
 */
using Volo.Abp.Domain.Entities;

namespace IxvoLio.Abp.Message;

public class UserMessage : Entity<Guid>
{
    public Guid MessageId { get; set; }
    public Guid UserId { get; set; }
}

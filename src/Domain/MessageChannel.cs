/*
 * Aggregate for a message channel, holding only its name.
 */
using Volo.Abp.Domain.Entities;

namespace IxvoLio.Abp.Message;

public class MessageChannel : AggregateRoot<Guid>
{
    public string Name { get; set; }
}

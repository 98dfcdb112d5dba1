/*
 * Aggregate holding a template's code and its content text.
 */
using Volo.Abp.Domain.Entities;

namespace IxvoLio.Abp.Message;

public class MessageTemplate : AggregateRoot<Guid>
{
    public string Code { get; set; }
    public string Content { get; set; }
}

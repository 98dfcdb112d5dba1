using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Message.Dtos;

/// <summary>
/// Output form of a channel: its Guid id and name.
/// </summary>
public class MessageChannelDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

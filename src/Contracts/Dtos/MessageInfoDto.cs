/*
 * Output form of a stored message: provider name and key, and its data as a plain dictionary.
 */
using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Message.Dtos;

public class MessageInfoDto : EntityDto<Guid>
{
    public string ProviderName { get; set; }
    public string ProviderKey { get; set; }
    public Dictionary<string, object> Data { get; set; }
}

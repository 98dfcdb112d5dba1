/*
 * Output form of a template: Guid id, code and content.
 */
using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Message.Dtos;

public class MessageTemplateDto : EntityDto<Guid>
{
    public string Code { get; set; }
    public string Content { get; set; }
}

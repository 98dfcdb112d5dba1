/*
 * Input for creating or updating a template: its code and content.
 */
namespace IxvoLio.Abp.Message.Dtos;

public class CreateOrUpdateMessageTemplateDto
{
    public string Code { get; set; }
    public string Content { get; set; }
}

/*
 * Input for creating or updating a channel; only the name is given.
 */
namespace IxvoLio.Abp.Message.Dtos;

public class CreateOrUpdateMessageChannelDto
{
    public string Name { get; set; }
}

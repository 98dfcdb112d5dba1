/*
 * List input for channels, with no members, so it carries no filter.
 */
namespace IxvoLio.Abp.Message.Dtos;

public class MessageChannelListDto;

/*
 * Declares the AutoMapper maps between message entities and their DTOs, which the application
 * module registers by scanning its assembly for profiles.
 */
using AutoMapper;
using IxvoLio.Abp.Message.Dtos;

namespace IxvoLio.Abp.Message;

/**
 * 数据模型和DTO之间的映射
 * AutoMapper是一个对象到对象的映射工具，用于在不同的数据类型之间自动转换
 */
public class MessageApplicationAutoMapperProfile : Profile
{
    public MessageApplicationAutoMapperProfile()
    {
        #region 消息模板映射
        /* 自定义消息模板映射规则 */
        CreateMap<MessageTemplate, MessageTemplateDto>().ReverseMap();
        // MemberList.Source means validation requires every member of the create/update DTO to
        // land on the entity, not every entity member to be filled.
        CreateMap<CreateOrUpdateMessageTemplateDto, MessageTemplate>(MemberList.Source);
        #endregion

        #region 消息渠道映射
        /* 自定义消息渠道映射规则 */
        CreateMap<MessageChannel, MessageChannelDto>().ReverseMap();
        CreateMap<CreateOrUpdateMessageChannelDto, MessageChannel>(MemberList.Source);
        #endregion

        #region 消息发送映射
        /* 自定义消息发送映射规则 */
        CreateMap<MessageSendRequestDto, MessageInfo>(MemberList.Source)
            .ForSourceMember(p => p.Data, opt => opt.DoNotValidate())
            .ForSourceMember(p => p.Receivers, opt => opt.DoNotValidate());
        // Data and Receivers are exempted from validation on the request map above; SendAsync
        // fills Data itself and converts the receivers with this map.
        CreateMap<MessageReceiverDto, MessageReceiver>();
        
        // 消息模型映射配置
        CreateMap<MessageInfo, MessageInfoDto>(MemberList.Source)
            .ForSourceMember(x => x.ConcurrencyStamp, opt => opt.DoNotValidate());
        CreateMap<UserMessage, UserMessageDto>(MemberList.Source);
        #endregion
    }
}

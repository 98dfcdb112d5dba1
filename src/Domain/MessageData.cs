/*
 * Key-value data of a message that can be merged in from another dictionary.
 */
namespace IxvoLio.Abp.Message;

/**
 * 消息数据
 * TrySetData 复制给定字典的每一项；为空时不复制并返回 false
 */
public class MessageData : Dictionary<string, object>
{
    public bool TrySetData(Dictionary<string, object> data)
    {
        if (data == null)
        {
            return false;
        }
        foreach (var item in data)
        {
            // Existing keys are overwritten and other keys are kept, so {a:1,b:2} merged with
            // {b:3} gives {a:1,b:3}.
            this[item.Key] = item.Value;
        }
        return true;
    }
}

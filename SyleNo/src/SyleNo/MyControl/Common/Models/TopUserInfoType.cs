/*
 * Describes a top-level user with names and a type. Through the BaseDal overrides, its key comes
 * from MainKey and its shown value from Text.
 */
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;

namespace SyleNo.MyControl.Common.Models
{
    public class TopUserInfoType : BaseDal
    {
        public override string Key{get {return MainKey;}}
        public override string Value { get {return Text; } }

        public string Name { get; set; }
        public string Text { get; set; }
        public string TrueName { get; set; }
        public string MainKey { get; set; }
        public TopUserTypeEnum UserType { get; set; }
    }

}

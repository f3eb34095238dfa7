// 各文件引用、但其中没有任何类型被使用的命名空间
namespace RalleMex.HuaZhi { }
namespace RalleMex.Properties { }
namespace RalleMex.ZL.DAL.BLL { }
namespace RalleMex.ZL.DAL.Model { }
namespace RalleMex.ZL.Model { }
namespace zhuyici.Common.Adapter { }
namespace zhuyici.Common.Entity { }
namespace ZL.Seo { }
namespace SEOTool.Core { }
namespace skinLibrary { }

// 各文件引用、但其中没有任何类型被使用的命名空间
namespace GoodsReptile { }
namespace GoodsReptile.Data { }
namespace ZalroLio.Common { }
namespace ClassLibrary.extend { }

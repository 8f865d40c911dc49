using System;

namespace nwpProfiler
{
	/// <summary>
	/// 该类为剖面图中的数据节点。每一结点代表一个时间、纬度的要素。
	/// 属性：time 为时间，lineDistance为纬度,Value为数据
	/// </summary>
    public class ShowDataStruct
    {
        public DateTime time; //设定时间
        public float lineDistance;
        public float Value;   //要素值

    }

}

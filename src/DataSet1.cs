using System.Data;

namespace xungeng
{
    /// <summary>
    /// frm读取数据 的数据集：只含 读取数据BindingSource 所指的表 读取数据
    /// </summary>
    public class DataSet1 : DataSet
    {
        public DataSet1()
        {
            this.DataSetName = "DataSet1";
            this.Tables.Add("读取数据");
        }
    }
}

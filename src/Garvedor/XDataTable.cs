/*
 * Turns two delimited strings into the table's schema and rows. InitDataTable first adds one typed
 * column per field description, then, if any data is present, one row per record. Columns must
 * exist before rows are filled, since each cell is placed by column index and an empty cell is
 * handled by its column's type.
 */
using System;
using System.Collections;
using System.Data;

namespace Garvedor
{
    /// <summary>
    /// Fills itself from GARVEDOR protocol text. Fields are split by 0x01, a field's attributes by
    /// 0x02, and each key from its value by 0x03. Rows are split by 0x01 and cells by 0x02.
    /// </summary>
    public class XDataTable : System.Data.DataTable
    {
        // 函数说明：XWF协议数据初始化成DataTable
        public void InitDataTable(string strField, string strData)
        {
            string strName = "";
            string strColumnType = "";
            string strDataType = "";
            // 处理字段
            string[] lstField = strField.Split(Convert.ToChar(0x01));
            for (int i = 0; i < lstField.Length; i++)
            {
                Hashtable htField = new Hashtable();
                // Every attribute must contain the key separator, or index 1 is out of range. A
                // repeated key makes Hashtable.Add throw. An empty strField still yields one empty
                // field and fails here.
                string[] tmpField = lstField[i].Split(Convert.ToChar(0x02));
                for (int j = 0; j < tmpField.Length; j++)
                {
                    string[] lstTmpField = tmpField[j].Split(Convert.ToChar(0x03));
                    htField.Add(lstTmpField[0], lstTmpField[1]);
                }

                DataColumn newAddDataColumn = new DataColumn();
                this.Columns.Add(newAddDataColumn);
                // The name, dataType and columnType keys are required, because a missing one
                // indexes to null and ToString throws.
                strName = htField["name"].ToString();
                newAddDataColumn.ColumnName = strName;
                strDataType = htField["dataType"].ToString().ToLower();
                strColumnType = htField["columnType"].ToString();
                // dataType is lower-cased but columnType is not. A field with columnType number
                // and dataType INT becomes an Int32 column, while columnType Number reaches the
                // exception. Any other dataType under number, such as decimal, yields Double.
                if (strColumnType.Equals("string"))
                {
                    newAddDataColumn.DataType = typeof(String);
                }
                else if (strColumnType.Equals("number"))
                {
                    if (strDataType.Equals("int"))
                    {
                        newAddDataColumn.DataType = typeof(Int32);
                    }
                    else
                    {
                        newAddDataColumn.DataType = typeof(Double);
                    }
                }
                else if (strColumnType.Equals("datetime"))
                {
                    newAddDataColumn.DataType = typeof(DateTime);
                }
                else
                {
                    throw (new Exception("尚未支持的数据类型。"));
                }
            }
            // 处理数据
            if (strData.Length > 0)
            {
                string[] lstData = strData.Split(Convert.ToChar(0x01));
                for (int i = 0; i < lstData.Length; i++)
                {
                    string[] lstTmpData = lstData[i].Split(Convert.ToChar(0x02));
                    DataRow newAddDataRow = this.NewRow();
                    // Cells go to columns by position. A record with more cells than columns fails
                    // on the extra index, and one with fewer leaves the remaining columns at their
                    // defaults.
                    for (int j = 0; j < lstTmpData.Length; j++)
                    {
                        if (lstTmpData[j].Equals(""))
                        {
                            // An empty cell in a DateTime or number column becomes DBNull. In string
                            // columns the empty string is assigned as it is.
                            if (this.Columns[j].DataType != typeof(String))
                            {
                                newAddDataRow[j] = DBNull.Value;
                            }
                            else
                            {
                                newAddDataRow[j] = lstTmpData[j];
                            }
                        }
                        else
                        {
                            // Values are assigned as strings and the row converts them to the
                            // column type, so "12" in an Int32 column is stored as 12 and a
                            // non-numeric value throws.
                            newAddDataRow[j] = lstTmpData[j];
                        }
                    }
                    this.Rows.Add(newAddDataRow);
                }
            }
        }

    }
}

/*
 * Turns a list of objects into a DataTable for the trades grid by reading their properties through
 * TypeDescriptor. ToDataTable takes the columns from the fixed DisplayColumns list, or from every
 * property when asked. It records their names in the shared SelectedColumns list, then adds one
 * row per item. InstrumentDesc, AccountId and SettlementStatus values also go through
 * UpdateFilter, so the caller's callback sees each of them. Before that, InstrumentDesc is rebuilt
 * with an ISIN found by GetInstrument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DealingRest.Controls;
using DealingRest.Trades;
using L2.Business;
using L2.GeneralFunctionLibrary.Logger;

namespace DealingRest.Utils
{
    public static class GridHelper
    {
        private static readonly List<string> DisplayColumns;
        /// <summary>
        /// Holds the column names chosen by the latest ToDataTable call, in column order. It is
        /// cleared at the start of every call, so all calls share it.
        /// </summary>
        private static readonly List<string> SelectedColumns;

        /// <summary>
        /// Gets the text of a cell and its column name for each value that can be filtered on.
        /// </summary>
        public delegate void UpdateFilterDlg(string item, string column);

        static GridHelper()
        {
            DisplayColumns = new List<string>();
            SelectedColumns = new List<string>();
            DisplayColumns.AddRange("OrderID,TradeDate,Price,ScaledSize,Direction,InstrumentDesc,SettlementDate,AccountId,TotalConsideration,TotalCommission,TotalCharges,TotalAmount,convertOnCloseRate,Details,SettlementStatus,Type,SettledQuantity".Split(','));
        }

        public static DataTable ToDataTable<T>(this IList<T> data, bool allColumns, UpdateFilterDlg updateFilter)
        {
            var dataTable = new DataTable();

            SelectedColumns.Clear();

            try
            {
                //Property Reflection
                var properties = TypeDescriptor.GetProperties(typeof(T));

                //Columns
                for (var i = 0; i < properties.Count; i++)
                {
                    var property = properties[i];

                    // With allColumns true, every property becomes a column. Column order follows
                    // TypeDescriptor's property order, not the order of DisplayColumns.
                    if (!DisplayColumns.Contains(property.Name) && !allColumns) continue;

                    var column = new DataColumn();
                    column.Caption = property.DisplayName;
                    column.ColumnName = property.Name;
                    column.DataType = property.PropertyType;

                    dataTable.Columns.Add(column);

                    SelectedColumns.Add(property.Name);
                }

                //Build datatable from grid
                var values = new object[SelectedColumns.Count];

                foreach (var item in data)
                {
                    // Index i lines up with both the DataTable column and SelectedColumns, because
                    // both were filled in the same loop.
                    for (var i = 0; i < values.Length; i++)
                    {
                        if (SelectedColumns[i] == "InstrumentDesc")
                        {
                            var isin = GetInstrument(item);

                            if (item is TradeHistoryV2 selectedItem)
                            {
                                // With ISIN "X1" and description "Bond A", this writes "X1 : Bond
                                // A" back onto the source trade. Without an ISIN it writes just
                                // "Bond A".
                                selectedItem.InstrumentDetails = !String.IsNullOrEmpty(isin) ? string.Format("{0} : {1}", isin, properties[SelectedColumns[i]].GetValue(item)) : string.Format("{0}", properties[SelectedColumns[i]].GetValue(item));

                                UpdateFilter(values, i, updateFilter, "InstrumentDesc", selectedItem.InstrumentDetails);
                            }
                        }
                        else if (SelectedColumns[i] == "AccountId")
                        {
                            UpdateFilter(values, i, updateFilter, "AccountId", properties[SelectedColumns[i]].GetValue(item));
                        }
                        else if (SelectedColumns[i] == "SettlementStatus")
                        {
                            UpdateFilter(values, i, updateFilter, "SettlementStatus", properties[SelectedColumns[i]].GetValue(item));
                        }
                        else
                        {
                            values[i] = properties[SelectedColumns[i]].GetValue(item);
                        }
                    }

                    dataTable.Rows.Add(values);
                }
            }
            catch (Exception e)
            {
                // On failure the error is logged and the table comes back holding only the rows
                // added before it.
                Logger.LogError("Error processing Trades grid : " + e);
            }

            return dataTable;
        }

        /// <summary>
        /// Stores the cell value, then reports its text to the filter callback; a null value is
        /// reported as null.
        /// </summary>
        private static void UpdateFilter<T>(object[] values, int i, UpdateFilterDlg updateFilter, string column, T item)
        {
            values[i] = item;
            updateFilter?.Invoke(values[i]?.ToString(), column);
        }

        internal static string GetInstrument<T>(T item)
        {
            var tradeHistoryV2 = item as TradeHistoryV2;
            string instrument = null;

            if (tradeHistoryV2 != null)
            {
                // The lookup's return value is ignored; only the out definition is used. If that
                // definition is null, the type test below fails and null is returned.
                InstrumentDefinitionService.Instance.GetInstrument(tradeHistoryV2.EPIC, out var instrumentDefinition);

                // An ISIN is returned only for an OTC definition whose currency ISO code matches
                // the trade's Currency.
                if (instrumentDefinition is InstrumentDefinitionOTC instrumentDefinitionOTC
                    && instrumentDefinition.Currency.IsoCode == tradeHistoryV2.Currency)
                {
                    instrument = instrumentDefinitionOTC.Isin;
                }
            }

            return instrument;
        }
    }
}

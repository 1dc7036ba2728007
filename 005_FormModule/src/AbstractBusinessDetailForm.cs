/*
 * Declares a callback type whose handlers receive a DataTable and return nothing.
 */
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Common;
using Core;
using Library;
using Business;

namespace FormModule
{
    public delegate void BusinessDetailCallBack(DataTable resultRow);
   
}

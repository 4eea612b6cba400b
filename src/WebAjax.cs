/*
 * Handles small shop and member actions chosen by the "type" query value and returns a short
 * object-style string. Each case calls one DAL method with query values and sets the text from its
 * boolean result. The page output is then replaced with that text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace peldarel.start
{
    /// <summary>
    /// 前台后台数据提交和返回处理
    /// </summary>
    public partial class WebAjax : WebBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, not on a postback.
            if (!Page.IsPostBack)
            {
                string strType = UtilsRequest.QueryString("type");
                string strResult = string.Empty;
                ModelModuleProduct entityCol;
                // An unknown or missing type matches no case, so an empty string is written.
                switch (strType)
                {
                    case "shopcartdelete":
                        if (DAL.ShopCart.Delete(UtilsRequest.QueryInt("id")))
                        {
                            // Every branch reports result 'success'; only msg tells failure apart,
                            // with an empty msg meaning the action worked.
                            strResult = "{result:'success',href:'',msg:''}";
                        }
                        else
                        {
                            strResult = "{result:'success',href:'',msg:'无效删除'}";
                        }
                        break;
                    case "shopcartclear":
                        if (DAL.ShopCart.Delete())
                        {
                            strResult = "{result:'success',href:'',msg:''}";
                        }
                        else
                        {
                            strResult = "{result:'success',href:'',msg:'无效删除'}";
                        }
                        break;
                    case "shopcartupdate":
                        if (DAL.ShopCart.UpdateNumber(UtilsRequest.QueryInt("id"), UtilsRequest.QueryInt("number")))
                        {
                            strResult = "{result:'success',href:'',msg:''}";
                        }
                        else
                        {
                            strResult = "{result:'success',href:'',msg:'无效修改'}";
                        }
                        break;
                    case "shopaddressdelete":
                        if(DAL.ShopAddress.Delete(UtilsRequest.QueryInt("id")))
                        {
                            strResult = "{result:'success',href:'',msg:''}";
                        }
                        else
                        {
                            strResult = "{result:'success',href:'',msg:'无效删除'}";
                        }
                        break;
                    case "membercollectionadd":
                        // Adding to favourites needs a logged-in member, whose user id is stored
                        // on the record.
                        if (UserLogin.IsLoginMember())
                        {
                            entityCol = new ModelModuleProduct();
                            entityCol.ID = UtilsRequest.QueryInt("id");
                            entityCol.UserID = UserLogin.UserID;
                            // The favourite is passed as a product model carrying just the product
                            // ID and the user ID.
                            if (DAL.MemberCollection.Add(entityCol))
                            {
                                strResult = "{result:'success',href:'',msg:'加入收藏成功'}";
                            }
                            else
                            {
                                strResult = "{result:'success',href:'',msg:'加入收藏失败'}";
                            }
                        }
                        else{
                            strResult = "{result:'success',href:'',msg:'加入收藏失败,请先登录'}";
                        }
                        break;
                    case "membercollectiondelete":
                        // The current UserID is passed along with the item id.
                        if (DAL.MemberCollection.DeleteUser(UtilsRequest.QueryInt("id"), UserLogin.UserID))
                        {
                            strResult = "{result:'success',href:'',msg:'删除成功'}";
                        }
                        else
                        {
                            strResult = "{result:'success',href:'',msg:'删除失败'}";
                        }
                        break;
                }
                // Clears any page markup already buffered so only the result string is sent, then
                // Response.End stops further page processing.
                Response.Clear();
                Response.Write(strResult);
                Response.End();
            }
        }
    }
}

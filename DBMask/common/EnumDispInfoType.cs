namespace DBMask.common
{
	#region 列挙型

    /// <summary>
    /// EnumDispInfoType:進捗表示形式
    /// </summary>
    /// <remarks>
    ///  ・FrmProgress.cs
    /// </remarks>
	public enum EnumDispInfoType
    {
		/// <summary>
		/// None is 0, so an unset value means no progress information is shown.
		/// </summary>
		None = 0,
        Percent = 1,
        Total = 2
    }

    #endregion
}

public enum Gender
{
    /// <summary>
    /// UNKNOW is 0, the value an unset Gender field holds.
    /// </summary>
    UNKNOW = 0,
    MALE = 1, // 男性
    FEMALE = 2, // 女性
}

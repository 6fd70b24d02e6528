namespace Pages
{
    /// <summary>
    /// What the attendee form is doing; CheckIn and Edit are also Page7's visual state names.
    /// </summary>
    public enum StateEnum
    {
        CheckIn, Add, Edit
    }
}

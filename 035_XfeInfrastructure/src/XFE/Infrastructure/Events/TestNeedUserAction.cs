/*
 * A prompt from a running test, made of the test's Guid, a message id and its text, and the kind
 * of answer expected. All four values are set once in the constructor, so a prompt cannot change
 * after it is raised.
 */
using System;
using XFE.Infrastructure.Diagnostics;

namespace XFE.Infrastructure.Events
{
    /// <summary>A test's prompt to the user, answered through the test's ContinueTest.</summary>
    public class TestNeedUserAction
    {
        public TestNeedUserAction(Guid id, TestMessageID messageId, string message, TestAnswerType type)
        {
            Id = id;
            MessageId = messageId;
            Message = message;
            Type = type;
        }

        public Guid Id { get; private set; }

        public TestMessageID MessageId { get; private set; }

        public string Message { get; private set; }

        public TestAnswerType Type { get; private set; }
    }
}

/*
 * Four markers for the start and end of an event and of an id during parsing.
 */
namespace Ion.Services.Core.Data
{
    enum ParsingState
    {
        start_event,
        end_event,
        start_id,
        end_id
    }
}

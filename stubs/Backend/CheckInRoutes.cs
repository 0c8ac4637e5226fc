// The stand-in service's check-in routes: the survey groups, one group's survey (its
// header, instructions and questions by section) and the customer's answers to it. A customer
// checks in once a day per group: a second submission for the same day is refused with "PE0007".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.CheckIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class Store
{
    [JsonProperty("survey_groups")]
    public List<SurveyGroup> SurveyGroups { get; set; } = new List<SurveyGroup>();

    /// <summary>
    /// Each group's survey by group id, as the survey reply carries it under "data".
    /// </summary>
    [JsonProperty("surveys")]
    public Dictionary<string, JObject> Surveys { get; set; } = new Dictionary<string, JObject>();

    /// <summary>
    /// The submitted check-ins by customer id.
    /// </summary>
    [JsonProperty("checkins_by_customer")]
    public Dictionary<string, List<SubmitSurveyModel>> CheckIns { get; set; } = new Dictionary<string, List<SubmitSurveyModel>>();
}

public static partial class BackendServer
{
    static partial void MapCheckIns(WebApplication app, Store store)
    {
        app.MapGet("/survey-groups", () => Reply(new CheckInModel
        {
            Success = true,
            Status = "Success",
            data = new Data { survey_groups = store.SurveyGroups }
        }));

        app.MapGet("/survey", (string group_id) =>
        {
            if (group_id == null || !store.Surveys.TryGetValue(group_id, out var survey))
            {
                return Reply(new SurveyQuestionsModel { Status = $"Survey group {group_id} not found" });
            }
            var data = (JObject)survey.DeepClone();
            data["group_id"] = group_id;
            return Reply(new JObject { ["success"] = true, ["Status"] = "Success", ["data"] = data });
        });

        app.MapPost("/survey", async (HttpRequest request) =>
        {
            var submission = await Read<SubmitSurveyModel>(request);
            IResult Refuse(string code, string message) =>
                Reply(new SubmitSurveyModel { Status = message, Data = new ApiErrorModel { ResponseCode = code, ResponseMessage = message } });

            if (store.FindById(submission?.Cid) == null)
                return Refuse("PE0001", "Customer not found");
            if (submission.GroupId == null || !store.Surveys.TryGetValue(submission.GroupId, out var survey))
                return Refuse("PE0002", $"Survey group {submission.GroupId} not found");

            var questions = survey["questions"].SelectMany(s => s["section_questions"]).ToDictionary(q => (string)q["question_id"]);
            var answers = submission.Answers ?? new List<Answer>();
            foreach (var answer in answers)
            {
                if (!questions.TryGetValue(answer.QuestionId ?? "", out var question))
                    return Refuse("PE0003", $"Question {answer.QuestionId} is not part of this survey");
                if (!IsValidAnswer(question, answer.AnswerValue))
                    return Refuse("PE0004", $"\"{answer.AnswerValue}\" is not an answer to \"{question["question_name"]}\"");
            }
            var missing = questions.Values.FirstOrDefault(q => (bool?)q["required"] == true && !answers.Any(a => a.QuestionId == (string)q["question_id"]));
            if (missing != null)
                return Refuse("PE0005", $"Please answer \"{missing["question_name"]}\"");

            submission.CheckinSubmitDate ??= DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            lock (store)
            {
                if (!store.CheckIns.TryGetValue(submission.Cid, out var checkIns))
                    store.CheckIns[submission.Cid] = checkIns = new List<SubmitSurveyModel>();
                if (checkIns.Any(c => c.GroupId == submission.GroupId && c.CheckinSubmitDate == submission.CheckinSubmitDate))
                    return Refuse("PE0007", "You have already checked in for this survey today. Please come back tomorrow.");
                checkIns.Add(new SubmitSurveyModel { Cid = submission.Cid, GroupId = submission.GroupId, CheckinSubmitDate = submission.CheckinSubmitDate, Answers = answers });
            }
            return Reply(new SubmitSurveyModel
            {
                Success = true,
                Status = "Success",
                Data = new ApiErrorModel { ResponseCode = "PE0000", ResponseMessage = "Check-in submitted" }
            });
        });
    }

    /// <summary>
    /// A number within the question's range (type "1"), YES or NO (type "2"), YES for a ticked box (type "3").
    /// </summary>
    static bool IsValidAnswer(JToken question, string value)
    {
        switch ((string)question["question_input_type"])
        {
            case "1":
                return int.TryParse(value, out int number) && number >= (int)question["min_value"] && number <= (int)question["max_value"];
            case "2":
                return value == "YES" || value == "NO";
            default:
                return value == "YES";
        }
    }
}

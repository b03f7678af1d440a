// The namespace AchievementService.cs and FacebookService.cs import; what they use from it lives
// in UnityEngine and Unity.Lang, so it holds no types.
namespace Framework {
}

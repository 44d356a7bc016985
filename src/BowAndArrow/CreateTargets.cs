/*
 * Spawns targets one at a time after a delay, each at a random spot inside a fixed rectangle, and
 * makes the game harder with every spawn. Targets shrink by 0.01 in scale down to 0.3, and the
 * odds of a moving target rise by 0.01 up to about 75%. The scale and chance fields carry this
 * progress from one call to the next. Each Create starts its own coroutine, so overlapping calls
 * each advance both values once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BowAndArrow
{
    public class CreateTargets : MonoBehaviour
    {

        const float MIN_SCALE = 0.3f;
        const float MIN_MOV_CHANCE = 0.25f;

        [SerializeField]
        GameObject targetPrefab;
        [SerializeField]
        GameObject movingTargetPrefab;

        Vector2 horizontalPosValues = new Vector2(1.13f, 6.26f);
        Vector2 verticalPosValues = new Vector2(-3.02f, 0.21f);
        float currentScale = 1;
        /// <summary>
        /// A moving target is chosen when a random draw exceeds this value, so 0.9 means about a
        /// 10% chance; it falls toward MIN_MOV_CHANCE, where 0.25 means about 75%.
        /// </summary>
        float chanceToCreateMovingTarget = 0.9f;

        public void Create(float waitTime)
        {
            StartCoroutine(CreateRoutine(waitTime));
        }

        IEnumerator CreateRoutine(float waitTime)
        {
            //Espera um tempo antes de criar um novo alvo
            yield return new WaitForSeconds(waitTime);

            //A Escala do alvo começa em 100% e vai diminuindo conforme os alvos são gerados
            currentScale = DefineScale();

            //Define uma chance de criar um alvo movel, sendo 10% no início do jogo e aumentando conforme novos alvos são criados
            chanceToCreateMovingTarget = DefineChance();
            // Both values are updated before the first spawn, so the very first target already
            // uses scale 0.99 and chance 0.89.
            float auxChance = Random.Range(0.0f, 1.0f);
            if (auxChance > chanceToCreateMovingTarget)
            {

                InstantiateTarget(movingTargetPrefab);
            }
            else
            {
                InstantiateTarget(targetPrefab);
            }
        }

        void InstantiateTarget(GameObject prefab)
        {
            float horizontalPos = Random.Range(horizontalPosValues.x, horizontalPosValues.y);
            float verticalPos = Random.Range(verticalPosValues.x, verticalPosValues.y);
            Vector3 targetPos = new Vector3(horizontalPos, verticalPos, 0);

            GameObject instance = Instantiate(prefab, targetPos, Quaternion.identity) as GameObject;
            instance.transform.localScale = new Vector3(currentScale, currentScale, 1);
        }

        float DefineChance()
        {
            float chance = chanceToCreateMovingTarget - 0.01f;
            if (chance < MIN_MOV_CHANCE)
            {
                return MIN_MOV_CHANCE;
            }
            else
            {
                return chance;
            }
        }

        float DefineScale()
        {
            // Starting from 1, seventy calls bring the scale to the 0.3 floor, and it stays there
            // after that.
            float scale = currentScale - 0.01f;
            if (scale < MIN_SCALE)
            {
                return MIN_SCALE;
            }
            else
            {
                return scale;
            }

        }
    }
}
